/*
 * Reads a participant, their training weeks, the current week and that week's program, and marks a
 * weekly task complete; none of these methods takes a user id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface IStudyParticipantDataService
    {
        Task<StudyParticipant> GetStudyParticipant();
        Task<List<StudyParticipantTrainingWeek>> GetTrainingWeeksForParticipant();
        Task SetWeeklyTaskComplete(StudyParticipantWeeklyTask task);
        Task<StudyParticipantTrainingWeek> GetCurrentTrainingWeek();
        Task<List<TrainingProgram>> GetTrainingProgramForCurrentWeek();
    }
}
