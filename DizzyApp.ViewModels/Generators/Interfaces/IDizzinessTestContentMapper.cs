/*
 * Builds one unrated dizziness test per exercise for a week, taken from the latest program, or
 * from every exercise when the program is null or empty.
 */
using System.Collections.Generic;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Generators.Interfaces
{
    public interface IDizzinessTestContentMapper
    {
        List<DizzinessTest> GenerateDizzinessTestSteps(TrainingWeeks week, List<TrainingProgram> latestProgram,
            string userId);
    }
}
