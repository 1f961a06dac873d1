using DizzyApp.Core.Enumerations;

namespace DizzyApp.Core.Models
{
    /// <summary>
    /// One exercise's result; the form binds ExperiencedDizzinessLevelInt, which is converted to
    /// ExperiencedDizzinessId before saving.
    /// </summary>
    public class DizzinessTest
    {
        public string UserId { get; set; }
        public TrainingWeeks WeekNumber { get; set; }
        public DizzinessTestExercisesType ExerciseType { get; set; }
        public int? ExperiencedDizzinessLevelInt { get; set; }
        public ExperiencedDizzinessLevel ExperiencedDizzinessId { get; set; }
    }
}
