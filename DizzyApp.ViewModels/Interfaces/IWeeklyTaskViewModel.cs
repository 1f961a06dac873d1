/*
 * Weekly task flow view model: marks a step complete, moves to the next step, and tells when the
 * dizziness test can be taken.
 */
using System.Threading.Tasks;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IWeeklyTaskViewModel : IStudyParticipantBaseViewModel
    {
        bool ReadyToDoDizzinessTest { get; }
        Task Initialize();
        Task SetStepComplete();
        void GoToNextStep();
    }
}
