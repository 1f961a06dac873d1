using System;
using System.Collections.Generic;
using System.Linq;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.ViewModels.Generators.Interfaces;

namespace DizzyApp.ViewModels.Generators
{
    /// <summary>
    /// Picks the exercises to test this week: those of the latest training program, or all of them
    /// when there is no program yet (the first week) or it is empty.
    /// </summary>
    public class DizzinessTestContentMapper : IDizzinessTestContentMapper
    {
        public List<DizzinessTest> GenerateDizzinessTestSteps(TrainingWeeks week, List<TrainingProgram> latestProgram,
            string userId)
        {
            var exercises = latestProgram is { Count: > 0 }
                ? latestProgram.Select(p => p.ExerciseType).Distinct()
                : Enum.GetValues<DizzinessTestExercisesType>();
            return exercises.Select(exercise => new DizzinessTest
            {
                UserId = userId,
                WeekNumber = week,
                ExerciseType = exercise
            }).ToList();
        }
    }
}
