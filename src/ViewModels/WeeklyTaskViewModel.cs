/*
 * Drives the weekly task flow for a participant. Initialize loads the current training week and
 * turns every step except the dizziness test into a WeeklyTaskSteps with a header and navigation
 * path. It then reads the position from the URI through SetPosition, and this order is required
 * because SetPosition indexes the list just built. GoToNextStep moves forward in memory,
 * SetStepComplete posts the active step's task, and ReadyToDoDizzinessTest reports whether every
 * other step is done.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Extensions;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;

#endregion

namespace DizzyApp.Client.ViewModels
{
    public class WeeklyTaskViewModel : StudyParticipantBaseViewModel, IWeeklyTaskViewModel
    {
        private readonly IStudyParticipantDataService _dataService;
        private readonly ITaskNavigationService _taskNavigationService;
        private readonly IErrorLogger _errorLogger;

        public WeeklyTaskViewModel(IStudyParticipantDataService dataService, ITaskNavigationService taskNavigationService,
            IErrorLogger errorLogger, NavigationManager navMan) : base(errorLogger, dataService, navMan)
        {
            _dataService = dataService;
            _taskNavigationService = taskNavigationService;
            _errorLogger = errorLogger;
        }

        public async Task Initialize()
        {
            try
            {
                // SetCurrentWeekForParticipant handles its own errors, so a failed load leaves the
                // week null and GetWeeklySteps returns an empty list. SetPosition then throws
                // ArgumentOutOfRangeException on indexing, which the catch below reports.
                await SetCurrentWeekForParticipant();
                WeeklyTaskStepsList = GetWeeklySteps();
                SetPosition();
            }
            catch (Exception e)
            {
                await _errorLogger.LogErrorToBackend(e);
            }
        }

        public async Task SetStepComplete()
        {
            // Requires ActiveStep to be set by Initialize; the local Completed flags are not
            // updated here.
            await _dataService.SetWeeklyTaskComplete(ActiveStep.StudyParticipantWeeklyTask);
        }

        /// <summary>
        /// Requires CurrentTrainingWeek to be loaded, because it is read without a null check. For
        /// example, a done exercise, an open evaluation and an open dizziness test give false.
        /// </summary>
        public bool ReadyToDoDizzinessTest =>
            !CurrentTrainingWeek.StudyParticipantTrainingSteps.Any(p =>
                p.Completed == false &&
                p.WeeklyTaskStepTypeId != WeeklyTaskStepTypeId.DizzinessTest);

        public void GoToNextStep()
        {
            // Guard at the last index: with 3 steps, positions 0 and 1 advance, and position 2
            // returns unchanged.
            if (CurrentStepPosition >= WeeklyTaskStepsList.Count - 1)
                return;

            CurrentStepPosition += 1;
            ActiveStep = WeeklyTaskStepsList[CurrentStepPosition];
            // Mirrors SetPosition but changes the position only in memory, without reading or
            // changing the URI.
            if (!IsLastStep) NextStepPath = WeeklyTaskStepsList[CurrentStepPosition + 1].NavigationPath;
        }

        private List<WeeklyTaskSteps> GetWeeklySteps()
        {
            var stepsList = new List<WeeklyTaskSteps>();
            // A null week or a null step list gives an empty list instead of an exception.
            if (CurrentTrainingWeek?.StudyParticipantTrainingSteps is null) return stepsList;
            // Filtering keeps the remaining steps in their original order, so a list index is what
            // the "step" query value selects.
            foreach (var task in CurrentTrainingWeek.StudyParticipantTrainingSteps.Where(p =>
                p.WeeklyTaskStepTypeId != WeeklyTaskStepTypeId.DizzinessTest))
                stepsList.Add(new WeeklyTaskSteps
                {
                    Header = task.GetWeeklyTaskHeader(),
                    Completed = task.Completed,
                    NavigationPath = _taskNavigationService.GetPathByTask(task),
                    StudyParticipantWeeklyTask = task
                });

            return stepsList;
        }
    }
}
