/*
 * A view model that steps through a list of weekly task steps, keeping the active step, its
 * position and whether it is the last step.
 */
using System.Collections.Generic;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IFlowBaseViewModel : IBaseViewModel
    {
        bool IsLastStep { get; }
        bool IsInWeeklyTaskFlow { get; }
        List<WeeklyTaskSteps> WeeklyTaskStepsList { get; set; }
        WeeklyTaskSteps ActiveStep { get; set; }
        int CurrentStepPosition { get; set; }
        void SetPosition();
    }
}
