/*
 * Holds one WeeklyEvaluation for a view inside the weekly-task flow, and takes its flow navigation
 * state from FlowBaseViewModel.
 */
#region

using DizzyApp.Core.Models;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;
using Microsoft.AspNetCore.Components;

#endregion

namespace DizzyApp.Client.ViewModels
{
    public class EvaluationViewModel : FlowBaseViewModel, IEvaluationViewModel
    {
        /// <summary>
        /// Starts as an empty instance so bindings have an object before one is assigned.
        /// </summary>
        private WeeklyEvaluation _evaluation = new();

        public EvaluationViewModel(NavigationManager navManager) : base(navManager)
        {
        }

        public WeeklyEvaluation Evaluation
        {
            get => _evaluation;
            set => SetValue(ref _evaluation, value);
        }
    }
}
