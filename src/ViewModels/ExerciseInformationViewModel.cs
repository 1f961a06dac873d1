/*
 * Adds no members to BaseViewModel and only implements IExerciseInformationViewModel.
 */
#region

using DizzyApp.Core.Models;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;

#endregion

namespace DizzyApp.Client.ViewModels
{
    public class ExerciseInformationViewModel : BaseViewModel, IExerciseInformationViewModel
    {
    }
}
