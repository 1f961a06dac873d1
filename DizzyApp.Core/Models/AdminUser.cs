/*
 * An administrator, identified only by an email address.
 */
namespace DizzyApp.Core.Models
{
    public class AdminUser
    {
        public string Email { get; set; }
    }
}
