#region

using System.Linq;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;

#endregion

namespace DizzyApp.Client.ViewModels
{
    /// <summary>
    /// The viewmodel for everything that is related with a Study Participant
    /// Generally used behind all Study Participant views
    /// </summary>
    public class StudyParticipantViewModel : StudyParticipantBaseViewModel, IStudyParticipantViewModel
    {
        private readonly IStudyParticipantDataService _dataService;

        public StudyParticipantViewModel(IStudyParticipantDataService dataService, IErrorLogger errorLogger,
            NavigationManager navMan) : base(errorLogger, dataService, navMan)
        {
            _dataService = dataService;
        }


        /// <summary>
        /// A week counts as ongoing when it has a start time and a non-zero week number. While the
        /// week is still null the result is true.
        /// </summary>
        public bool HasOngoingTrainingWeek => !(CurrentTrainingWeek is null)
            ? CurrentTrainingWeek.StartDateTime != null && CurrentTrainingWeek.WeekNumber != 0
            :
            // Either we don't know yet if there is a current week, or there is no current week
            true;
        /// <summary>
        /// False while the week is unknown; a week with no steps counts as completed, because All
        /// over an empty list is true.
        /// </summary>
        public bool CompletedCurrentWeeksTasks => CurrentTrainingWeek != null &&
                                                  CurrentTrainingWeek.StudyParticipantTrainingSteps.All(p =>
                                                      p.Completed);

        public async Task<StudyParticipant> GetStudyParticipant()
        {
            return await _dataService.GetStudyParticipant();
        }
    }
}
