/*
 * Saves and reads user settings, and moves the user to a training week given as text.
 */
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface IUserSettingsDataService
    {
        Task PostSettings(UserSettings userSettings);
        Task<UserSettings> GetUserSettings();
        Task JumpToWeek(string weekNumber);
    }
}
