/*
 * One exercise given to a participant for a training week; a week's program is a list of these.
 */
using DizzyApp.Core.Enumerations;

namespace DizzyApp.Core.Models
{
    public class TrainingProgram
    {
        public string UserId { get; set; }
        public TrainingWeeks WeekNumber { get; set; }
        public DizzinessTestExercisesType ExerciseType { get; set; }
    }
}
