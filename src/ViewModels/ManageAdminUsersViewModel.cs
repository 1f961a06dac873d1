/*
 * Backs the admin management view. Each create or delete goes through IAdminDataService and is
 * followed by GetAllAdmins, so AdminUsers is reloaded from the backend after each change.
 * Exceptions from the service, such as AlreadyExistException for a duplicate email, reach the
 * caller and skip the reload.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DizzyApp.Core.Models;
using DizzyApp.Core.Services.Interfaces;
using DizzyApp.ViewModels;
using DizzyApp.ViewModels.Interfaces;

namespace DizzyApp.Client.ViewModels
{
    public class ManageAdminUsersViewModel : BaseViewModel, IManageAdminUsersViewModel
    {
        private readonly IAdminDataService _adminDataService;
        private List<AdminUser> _adminUsers;

        public ManageAdminUsersViewModel(IAdminDataService adminDataService)
        {
            _adminDataService = adminDataService;
        }

        public async Task DeleteAdminUser(AdminUser adminUser)
        {
            await _adminDataService.DeleteAdminUser(adminUser);
            await GetAllAdmins();
        }

        public async Task CreateNewAdmin(string email)
        {
            await _adminDataService.CreateNewAdmin(email);
            await GetAllAdmins();
        }

        public async Task<List<AdminUser>> GetAllAdmins()
        {
            // Assigning through the property rather than the field routes the new list through
            // SetValue.
            AdminUsers = await _adminDataService.GetAllAdmins();
            return AdminUsers;
        }

        public List<AdminUser> AdminUsers
        {
            get => _adminUsers;
            set => SetValue(ref _adminUsers, value);
        }
    }
}
