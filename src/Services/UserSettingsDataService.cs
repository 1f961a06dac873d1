/*
 * Reads and writes the current user's settings through the UserSettings endpoints, and asks the
 * backend to move a user to a given training week. Reads and week jumps take the user id from
 * IAuthService, while PostSettings sends whatever UserId the settings object already holds.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;

namespace DizzyApp.Client.Services
{
    public class UserSettingsDataService : IUserSettingsDataService
    {
        private readonly HttpClient _client;
        private readonly IAuthService _authService;

        public UserSettingsDataService(HttpClient client, IAuthService authService)
        {
            _client = client;
            _authService = authService;
        }

        public async Task PostSettings(UserSettings userSettings)
        {
            await _client.PostAsJsonAsync("UserSettings/SaveSettings", userSettings);
        }

        public async Task<UserSettings> GetUserSettings()
        {
            var userId = await _authService.GetUserId();
            return await _client.GetFromJsonAsync<UserSettings>($"UserSettings/GetUserSettings?userId={userId}");
        }

        public async Task JumpToWeek(string weekNumber)
        {
            var userId = await _authService.GetUserId();
            // weekNumber goes into the query unchanged, and the POST carries no body, only query
            // parameters.
            var httpRequest = new HttpRequestMessage(HttpMethod.Post,
                $"UserSettings/JumpToWeekForUser?userId={userId}&weekNumber={weekNumber}");
            // SendAsync does not throw on a non-success status, so a rejected jump returns
            // normally.
            await _client.SendAsync(httpRequest);
        }
    }
}
