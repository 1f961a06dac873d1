/*
 * Tracks where the user is within a multi-step flow. SetPosition reads the current position from
 * the "step" query parameter of the current URI. It then picks ActiveStep from WeeklyTaskStepsList
 * and works out NextStepPath for the step after it, so the list must be filled before SetPosition
 * runs.
 */
#region

using System;
using System.Collections.Generic;
using DizzyApp.Core.Models;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

#endregion

namespace DizzyApp.Client.ViewModels
{
    /// <summary>
    /// The viewmodel for all views within a flow of views.
    /// E.g. the flow of weekly tasks.
    /// </summary>
    public class FlowBaseViewModel : BaseViewModel, IFlowBaseViewModel
    {
        private WeeklyTaskSteps _currentStep;
        private int _currentStepPosition;
        private string _nextStepPath;
        private List<WeeklyTaskSteps> _weeklyTaskStepsList;

        public FlowBaseViewModel(NavigationManager navManager)
        {
            NavManager = navManager;
        }
        protected NavigationManager NavManager { get; set; }
        /// <summary>
        /// With a null list, Count - 1 becomes null and the comparison is false, so no step counts
        /// as last; with 4 steps, position 3 gives true.
        /// </summary>
        public bool IsLastStep => CurrentStepPosition == WeeklyTaskStepsList?.Count - 1;

        public string NextStepPath
        {
            get => _nextStepPath;
            set => SetValue(ref _nextStepPath, value);
        }

        public bool IsInWeeklyTaskFlow
        {
            get
            {
                // Only the presence of "step" matters here; its value is ignored.
                var uri = new Uri(NavManager.Uri);
                return QueryHelpers.ParseQuery(uri.Query)
                    .TryGetValue("step", out StringValues weeklyStepName);
            }
        }


        public List<WeeklyTaskSteps> WeeklyTaskStepsList
        {
            get => _weeklyTaskStepsList;
            set => SetValue(ref _weeklyTaskStepsList, value);
        }
        public WeeklyTaskSteps ActiveStep
        {
            get => _currentStep;
            set => SetValue(ref _currentStep, value);
        }
        public void SetPosition()
        {
            var uri = new Uri(NavManager.Uri);
            QueryHelpers.ParseQuery(uri.Query)
                .TryGetValue("step", out StringValues weeklyStepPos);
            // The StringValues converts to a string, so "step=2" gives 2, a missing parameter
            // gives 0, and a non-numeric value throws FormatException.
            int position = Convert.ToInt32(weeklyStepPos);
            CurrentStepPosition = position;
            // A position past the end of the list throws ArgumentOutOfRangeException, and a null
            // list leaves ActiveStep null.
            ActiveStep = WeeklyTaskStepsList?[position];
            // NextStepPath is refreshed only when a following step exists, so on the last step it
            // keeps its previous value.
            if (!IsLastStep) NextStepPath = WeeklyTaskStepsList?[CurrentStepPosition + 1].NavigationPath;
        }

        public int CurrentStepPosition
        {
            get => _currentStepPosition;
            set => SetValue(ref _currentStepPosition, value);
        }
    }
}
