/*
 * A participant's training week with its number, start and stop times and its weekly tasks; the
 * start may be unset, and the task list starts empty, not null.
 */
using System;
using System.Collections.Generic;
using DizzyApp.Core.Enumerations;

namespace DizzyApp.Core.Models
{
    public class StudyParticipantTrainingWeek
    {
        public TrainingWeeks WeekNumber { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime StopDateTime { get; set; }
        public List<StudyParticipantWeeklyTask> StudyParticipantTrainingSteps { get; set; } = new();
    }
}
