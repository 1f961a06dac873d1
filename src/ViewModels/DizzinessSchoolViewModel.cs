/*
 * Extends the participant base view model with a check of a requested week against the
 * participant's current training week.
 */
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;

namespace DizzyApp.Client.ViewModels
{
    public class DizzinessSchoolViewModel : StudyParticipantBaseViewModel, IDizzinessSchoolViewModel
    {
        public DizzinessSchoolViewModel(
            IErrorLogger errorLogger, 
            IStudyParticipantDataService service, 
            NavigationManager navMan) 
            : base(errorLogger, service, navMan)
        {
        }

        /// <summary>
        /// If CurrentTrainingWeek is null the lifted comparison returns false. With current week
        /// Week3, Week2 and Week3 pass and Week4 fails.
        /// </summary>
        public bool HasRightsToWeek(TrainingWeeks week)
        {
            return week <= CurrentTrainingWeek?.WeekNumber;
        }
    }
}
