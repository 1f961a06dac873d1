/*
 * Participant admin view model: keeps the participant list, creates a participant from a username
 * alone, fetches all participants and deletes one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IManageStudyParticipantsViewModel : IBaseViewModel
    {
        List<StudyParticipant> Participants { get; set; }
        Task CreateNewParticipant(string username);
        Task<List<StudyParticipant>> GetAllParticipants();
        Task DeleteParticipant(StudyParticipant participant);
    }
}
