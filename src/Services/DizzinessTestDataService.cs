/*
 * Client for the backend's DizzinessTest endpoints: it fetches the latest training programs for a
 * user id and posts a batch of test results, each in one HTTP call on the injected HttpClient.
 */
#region

using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;

#endregion

namespace DizzyApp.Client.Services
{
    public class DizzinessTestDataService : IDizzinessTestDataService
    {
        private readonly HttpClient _httpClient;

        public DizzinessTestDataService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<TrainingProgram>> GetLatestTrainingProgram(string userId)
        {
            // The leading slash makes this path resolve from the root of the BaseAddress host,
            // while the relative path in PostDizzinessTest resolves under the BaseAddress path.
            return await _httpClient.GetFromJsonAsync<List<TrainingProgram>>(
                $"/DizzinessTest/GetLatestTrainingProgramByUserId?userId={userId}");
        }

        public async Task PostDizzinessTest(List<DizzinessTest> list)
        {
            // The whole list goes in a single request, and the response status is not examined.
            await _httpClient.PostAsJsonAsync("DizzinessTest/SaveDizzinessTest", list);
        }
    }
}
