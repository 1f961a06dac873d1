/*
 * Edits the current user's settings. InitViewModel replaces UserSettings with the backend copy,
 * and SaveSettings puts the signed-in user's id on it and posts it. JumpToWeek asks the backend to
 * move the user to another week and confirms with a toaster. Only JumpToWeek catches errors, so
 * exceptions from loading or saving reach the caller.
 */
#region

using System;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using MatBlazor;
using Microsoft.AspNetCore.Components;

#endregion

namespace DizzyApp.Client.ViewModels
{
    public class UserSettingsViewModel : FlowBaseViewModel, IUserSettingsViewModel
    {
        private readonly IUserSettingsDataService _dataService;
        private readonly IAuthService _authService;
        private readonly IMatToaster _toaster;
        private readonly IErrorLogger _errorLogger;
        /// <summary>
        /// Starts as an empty object so the view can bind before InitViewModel finishes.
        /// </summary>
        private UserSettings _userSettings = new();

        public UserSettingsViewModel(IUserSettingsDataService dataService, NavigationManager navMan,
            IAuthService authService, IMatToaster toaster, IErrorLogger errorLogger) : base(navMan)
        {
            _dataService = dataService;
            _authService = authService;
            _toaster = toaster;
            _errorLogger = errorLogger;
        }

        public async Task InitViewModel()
        {
            UserSettings = await _dataService.GetUserSettings();
        }

        public async Task JumpToWeek(string weekNumber)
        {
            try
            {
                await _dataService.JumpToWeek(weekNumber);
                // The data service does not throw on a non-success status, so this success toast
                // appears whenever the request itself completes.
                _toaster.Add("Hoppat till vecka " + weekNumber, MatToastType.Success, null, null);
            }
            catch (Exception ex)
            {
                await _errorLogger.LogErrorToBackend(ex);
            }
        }

        public UserSettings UserSettings
        {
            get => _userSettings;
            set => SetValue(ref _userSettings, value);
        }

        public async Task SaveSettings()
        {
            var userId = await _authService.GetUserId();
            // UserId is overwritten before posting, so the saved settings carry the signed-in
            // user's id whatever was loaded.
            UserSettings.UserId = userId;
            await _dataService.PostSettings(UserSettings);
        }
    }
}
