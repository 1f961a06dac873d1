/*
 * Backs the study participant management view. A new participant is built from a username alone,
 * and each create or delete is followed by GetAllParticipants, which reloads Participants from the
 * backend. Exceptions from IAdminDataService reach the caller, and when one is thrown the reload
 * does not happen.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;

namespace DizzyApp.Client.ViewModels
{
    public class ManageStudyParticipantsViewModel : BaseViewModel, IManageStudyParticipantsViewModel
    {
        private readonly IAdminDataService _adminDataService;
        private List<StudyParticipant> _participants;

        public ManageStudyParticipantsViewModel(IAdminDataService adminDataService)
        {
            _adminDataService = adminDataService;
        }

        public async Task CreateNewParticipant(string username)
        {
            // Only Username is set; the other fields keep their default values.
            var participant = new StudyParticipant
            {
                Username = username
            };

            // A duplicate username makes the data service throw AlreadyExistException, which
            // propagates and skips the reload below.
            await _adminDataService.CreateNewParticipant(participant);
            await GetAllParticipants();
        }

        public async Task<List<StudyParticipant>> GetAllParticipants()
        {
            Participants = await _adminDataService.GetAllParticipants();
            return Participants;
        }

        public async Task DeleteParticipant(StudyParticipant participant)
        {
            // The data service sends only participant.Username, so the username alone identifies
            // the participant to delete.
            await _adminDataService.DeleteParticipant(participant);
            await GetAllParticipants();
        }

        public List<StudyParticipant> Participants
        {
            get => _participants;
            set => SetValue(ref _participants, value);
        }
    }
}
