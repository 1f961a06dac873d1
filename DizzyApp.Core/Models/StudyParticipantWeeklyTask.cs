/*
 * A participant's weekly task; its kind and week choose its page, and Id names it when it is
 * marked complete.
 */
using DizzyApp.Core.Enumerations;

namespace DizzyApp.Core.Models
{
    public class StudyParticipantWeeklyTask
    {
        public int Id { get; set; }
        public TrainingWeeks WeekNumber { get; set; }
        public WeeklyTaskStepTypeId WeeklyTaskStepTypeId { get; set; }
        public bool Completed { get; set; }
    }
}
