/*
 * Client for the backend's StudyParticipant endpoints. Each read first asks IAuthService for the
 * signed-in user's id and passes it as the userId query parameter, so results concern the current
 * user. The one write, SetWeeklyTaskComplete, sends the task object as the JSON body with no user
 * id added. Reads use GetFromJsonAsync, which throws on a non-success status, while the write's
 * response is not inspected.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;

namespace DizzyApp.Client.Services
{
    public class StudyParticipantDataService : IStudyParticipantDataService
    {
        private readonly HttpClient _httpClient;
        private readonly IAuthService _authService;

        public StudyParticipantDataService(HttpClient client, IAuthService authService)
        {
            _httpClient = client;
            _authService = authService;
        }

        public async Task<StudyParticipant> GetStudyParticipant()
        {
            var userId = await _authService.GetUserId();
            return await _httpClient.GetFromJsonAsync<StudyParticipant>(
                $"StudyParticipant/GetParticipantByUserId?userId={userId}");
        }
        
        public async Task<List<StudyParticipantTrainingWeek>> GetTrainingWeeksForParticipant()
        {
            var userId = await _authService.GetUserId();
            // The leading slash resolves this path from the root of the BaseAddress host, unlike
            // the relative path in GetStudyParticipant.
            return await _httpClient.GetFromJsonAsync<List<StudyParticipantTrainingWeek>>(
                $"/StudyParticipant/GetTrainingWeeksByUserId?userId={userId}");
        }

        public async Task SetWeeklyTaskComplete(StudyParticipantWeeklyTask task)
        {
            // The response status is not checked, so a rejected update returns normally.
            await _httpClient.PostAsJsonAsync("StudyParticipant/SetWeeklyTaskComplete", task);
        }

        public async Task<StudyParticipantTrainingWeek> GetCurrentTrainingWeek()
        {
            var userId = await _authService.GetUserId();
            // Only the user id is sent, so which week counts as current is decided on the server.
            return await _httpClient.GetFromJsonAsync<StudyParticipantTrainingWeek>(
                $"/StudyParticipant/GetCurrentTrainingWeek?userId={userId}");
        }

        public async Task<List<TrainingProgram>> GetTrainingProgramForCurrentWeek()
        {
            var userId = await _authService.GetUserId();
            return await _httpClient.GetFromJsonAsync<List<TrainingProgram>>(
                $"/StudyParticipant/GetTrainingProgramForCurrentWeek?userId={userId}");
        }
    }
}
