/*
 * Admin page view model: keeps a list of administrators, fetches all of them, creates one from an
 * email address and deletes one, all asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;

namespace DizzyApp.ViewModels.Interfaces
{
    public interface IManageAdminUsersViewModel : IBaseViewModel
    {
        List<AdminUser> AdminUsers { get; set; }
        Task DeleteAdminUser(AdminUser adminUser);
        Task CreateNewAdmin(string email);
        Task<List<AdminUser>> GetAllAdmins();
    }
}
