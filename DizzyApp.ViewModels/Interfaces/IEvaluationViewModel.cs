/*
 * Evaluation view model; adds nothing to the members of the weekly task flow.
 */
namespace DizzyApp.ViewModels.Interfaces
{
    public interface IEvaluationViewModel : IFlowBaseViewModel
    {
    }
}
