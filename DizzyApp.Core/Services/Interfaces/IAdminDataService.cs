/*
 * Data access for administrators: list, add and delete admins by email, and list, add and delete
 * study participants, each as an asynchronous task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface IAdminDataService
    {
        Task<List<AdminUser>> GetAllAdmins();
        Task CreateNewAdmin(string email);
        Task DeleteAdminUser(AdminUser adminUser);
        Task CreateNewParticipant(StudyParticipant participant);
        Task<List<StudyParticipant>> GetAllParticipants();
        Task DeleteParticipant(StudyParticipant participant);
    }
}
