/*
 * Participant view model: fetches the participant and tells whether a training week is ongoing and
 * whether that week's tasks are done.
 */
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IStudyParticipantViewModel : IStudyParticipantBaseViewModel
    {
        bool HasOngoingTrainingWeek { get; }
        bool CompletedCurrentWeeksTasks { get; }
        Task<StudyParticipant> GetStudyParticipant();
    }
}
