/*
 * Dizziness school view model; tells whether the participant may open a given week.
 */
using DizzyApp.Core.Enumerations;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IDizzinessSchoolViewModel : IStudyParticipantBaseViewModel
    {
        bool HasRightsToWeek(TrainingWeeks week);
    }
}
