/*
 * Reads a user's latest training program and saves a list of dizziness test results, one per
 * tested exercise.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface IDizzinessTestDataService
    {
        Task<List<TrainingProgram>> GetLatestTrainingProgram(string userId);
        Task PostDizzinessTest(List<DizzinessTest> list);
    }
}
