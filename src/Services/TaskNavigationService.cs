/*
 * Gives the navigation path of a weekly task; only the dizziness school path depends on more than
 * the task's kind.
 */
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;

namespace DizzyApp.Client.Services
{
    /// <summary>
    /// The page of each weekly task; the dizziness school opens the task's own week.
    /// </summary>
    public class TaskNavigationService : ITaskNavigationService
    {
        /// <summary>
        /// The discard arm sends DizzinessTest, and any value outside the enum, to the test page; a
        /// DizzinessSchool task in Week3 gives /participant/dizzinessschool/3.
        /// </summary>
        public string GetPathByTask(StudyParticipantWeeklyTask task) => task.WeeklyTaskStepTypeId switch
        {
            WeeklyTaskStepTypeId.AboutTheResearch => "/participant/abouttheresearch",
            WeeklyTaskStepTypeId.Contact => "/participant/contact",
            WeeklyTaskStepTypeId.Settings => "/participant/settings",
            WeeklyTaskStepTypeId.ExerciseInformation => "/participant/exerciseinformation",
            WeeklyTaskStepTypeId.DizzinessSchool => $"/participant/dizzinessschool/{(int) task.WeekNumber}",
            _ => "/participant/dizzinesstest"
        };
    }
}
