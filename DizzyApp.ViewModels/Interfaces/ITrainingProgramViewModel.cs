/*
 * Holds the current week's training program and the user's notification times, with an
 * asynchronous Initialize step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface ITrainingProgramViewModel : IStudyParticipantBaseViewModel
    {
        List<TrainingProgram> CurrentWeekTrainingProgram { get; set; }
        List<UserNotificationTime> UserNotificationTimes { get; set; }
        Task Initialize();
    }
}
