/*
 * Loads and saves a participant's dizziness test. Init must run first: it reads the user id, the
 * latest training program and the current training week. It then has the content mapper build the
 * test steps from those values, and each assignment raises PropertyChanged. SaveDizzinessTest
 * converts the chosen levels on those steps and posts the whole list through the data service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels.Generators.Interfaces;
using DizzyApp.ViewModels.Interfaces;

namespace DizzyApp.Client.ViewModels
{
    public class DizzinessTestViewModel : BaseViewModel, IDizzinessTestViewModel
    {
        private readonly IDizzinessTestContentMapper _contentMapper;
        private readonly IDizzinessTestDataService _dataService;
        private readonly IAuthService _authService;
        private readonly IStudyParticipantDataService _participantDataService;
        private List<DizzinessTest> _allSteps;
        private List<TrainingProgram> _latestDizzinessTests;
        private TrainingWeeks _currentWeekNr;
        
        public DizzinessTestViewModel(IDizzinessTestContentMapper contentMapper, IDizzinessTestDataService dataService,
        IAuthService authService, IStudyParticipantDataService participantDataService)
        {
            _contentMapper = contentMapper;
            _dataService = dataService;
            _authService = authService;
            _participantDataService = participantDataService;
        }

        public List<DizzinessTest> AllSteps
        {
            get => _allSteps;
            set => SetValue(ref _allSteps, value);
        }

        public List<TrainingProgram> LatestTrainingProgram
        {
            get => _latestDizzinessTests;
            set => SetValue(ref _latestDizzinessTests, value);
        }

        public TrainingWeeks CurrentWeekNr
        {
            get => _currentWeekNr;
            set => SetValue(ref _currentWeekNr, value);
        }

        /// <summary>
        /// The steps need both earlier results, so the awaits run in sequence, and the same user id
        /// goes to the mapper.
        /// </summary>
        public async Task Init()
        {
            var userId = await _authService.GetUserId();
            LatestTrainingProgram = await _dataService.GetLatestTrainingProgram(userId);
            var weeksInfo = await _participantDataService.GetCurrentTrainingWeek();
            CurrentWeekNr = weeksInfo.WeekNumber;
            AllSteps = _contentMapper.GenerateDizzinessTestSteps(CurrentWeekNr, LatestTrainingProgram, userId);
        }

        public async Task SaveDizzinessTest()
        {
            // AllSteps is null until Init has completed, and Where throws on null. Only steps with
            // a chosen level get their enum set; the others keep their current
            // ExperiencedDizzinessId.
            foreach (var dizzinessTest in AllSteps.Where(dizzinessTest => dizzinessTest.ExperiencedDizzinessLevelInt != null))
            {
                // The int is cast straight to the enum, so it must match an
                // ExperiencedDizzinessLevel value. For example, 2 becomes the member whose value
                // is 2.
                dizzinessTest.ExperiencedDizzinessId = (ExperiencedDizzinessLevel) dizzinessTest.ExperiencedDizzinessLevelInt;
            }
            // Every step is posted, including steps with no chosen level.
            await _dataService.PostDizzinessTest(AllSteps);
        }
    }
}
