/*
 * Exercise information view model; declares no members of its own.
 */
namespace DizzyApp.ViewModels.Interfaces
{
    public interface IExerciseInformationViewModel : IBaseViewModel
    {
    }
}
