/*
 * Shared base for participant view models that adds the participant's current training week to the
 * flow state. SetCurrentWeekForParticipant loads that week from IStudyParticipantDataService. On
 * any failure it passes the exception to IErrorLogger instead of throwing, and leaves
 * CurrentTrainingWeek unchanged.
 */
#region

using System;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;

#endregion

namespace DizzyApp.Client.ViewModels
{
    public class StudyParticipantBaseViewModel : FlowBaseViewModel, IStudyParticipantBaseViewModel
    {
        /// <summary>
        /// Protected so derived view models can make their own calls on the same service instance.
        /// </summary>
        protected IStudyParticipantDataService Service;
        private readonly IErrorLogger _errorLogger;
        private StudyParticipantTrainingWeek _trainingWeek;

        protected StudyParticipantBaseViewModel(IErrorLogger errorLogger, IStudyParticipantDataService service,
            NavigationManager navMan) : base(navMan)
        {
            _errorLogger = errorLogger;
            Service = service;
        }

        public StudyParticipantTrainingWeek CurrentTrainingWeek
        {
            get => _trainingWeek;
            set => SetValue(ref _trainingWeek, value);
        }

        public async Task SetCurrentWeekForParticipant()
        {
            try
            {
                CurrentTrainingWeek = await Service.GetCurrentTrainingWeek();
            }
            catch (Exception e)
            {
                // Because the error is handled here, callers carry on with CurrentTrainingWeek
                // still null on a first load.
                await _errorLogger.LogErrorToBackend(e);
            }
        }
    }
}
