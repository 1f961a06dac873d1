/*
 * Reads the signed-in user's id from the current authentication state, for services that need it.
 */
using System.Threading.Tasks;
using DizzyApp.Core.Services.Interfaces;
using Microsoft.AspNetCore.Components.Authorization;

namespace DizzyApp.Client.Services
{
    /// <summary>
    /// The signed-in user's id: the "sub" claim of the sign-in token.
    /// </summary>
    public class AuthService : IAuthService
    {
        private readonly AuthenticationStateProvider _authenticationStateProvider;

        public AuthService(AuthenticationStateProvider authenticationStateProvider)
        {
            _authenticationStateProvider = authenticationStateProvider;
        }

        public async Task<string> GetUserId()
        {
            var state = await _authenticationStateProvider.GetAuthenticationStateAsync();
            // Null when the user is not signed in or has no sub claim; FindFirst takes the first
            // matching claim.
            return state.User.FindFirst("sub")?.Value;
        }
    }
}
