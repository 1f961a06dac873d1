/*
 * Loads what the training program view shows: the current week's exercises and the user's
 * notification times. Initialize must finish before either property is read, and both stay null
 * until it succeeds.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;

#endregion

namespace DizzyApp.Client.ViewModels
{
    public class TrainingProgramViewModel : StudyParticipantBaseViewModel, ITrainingProgramViewModel
    {
        private readonly IStudyParticipantDataService _service;
        private readonly IUserSettingsDataService _settingsService;
        private readonly IErrorLogger _errorLogger;

        public TrainingProgramViewModel(IStudyParticipantDataService service, NavigationManager navMan,
            IUserSettingsDataService settingsService, IErrorLogger errorLogger) : base(errorLogger, service, navMan)
        {
            _service = service;
            _settingsService = settingsService;
            _errorLogger = errorLogger;
        }

        /// <summary>
        /// A plain auto-property, assigned directly rather than through SetValue like the base
        /// class properties.
        /// </summary>
        public List<TrainingProgram> CurrentWeekTrainingProgram { get; set; }

        public async Task Initialize()
        {
            try
            {
                // If this fetch throws, settings are never requested and both lists keep their
                // previous values.
                CurrentWeekTrainingProgram = await _service.GetTrainingProgramForCurrentWeek();
            
                var settings = await _settingsService.GetUserSettings();
                UserNotificationTimes = settings.NotificationTimes;
            }
            catch (Exception e)
            {
                // The error logger shows a refresh toast and reports the error, so a failure here
                // does not throw to the view.
                await _errorLogger.LogErrorToBackend(e);
            }
        }

        public List<UserNotificationTime> UserNotificationTimes { get; set; }
    }
}
