/*
 * Gives the signed-in user's id; AuthService reads it from the token's sub claim and gives null
 * when that claim is absent.
 */
using System.Threading.Tasks;

namespace DizzyApp.Core.Services.Interfaces
{
    public interface IAuthService
    {
        Task<string> GetUserId();
    }
}
