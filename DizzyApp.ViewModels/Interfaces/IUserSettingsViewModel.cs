/*
 * Settings view model: loads the settings, saves them, and jumps to a training week given as text.
 */
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IUserSettingsViewModel : IFlowBaseViewModel
    {
        UserSettings UserSettings { get; set; }
        Task InitViewModel();
        Task JumpToWeek(string weekNumber);
        Task SaveSettings();
    }
}
