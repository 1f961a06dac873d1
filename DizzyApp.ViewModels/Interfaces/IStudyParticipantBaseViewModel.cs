/*
 * A flow view model that also holds the participant's current training week, which is set through
 * SetCurrentWeekForParticipant.
 */
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IStudyParticipantBaseViewModel : IFlowBaseViewModel
    {
        StudyParticipantTrainingWeek CurrentTrainingWeek { get; set; }
        Task SetCurrentWeekForParticipant();
    }
}
