/*
 * Contract for getting a user token, with or without prompting, and signing out.
 */
using LocalClientSharedServices.Models;

namespace LocalClientSharedServices.Services
{
    public interface IAuthenticationService
    {
        Task<TokenResponse?> GetTokenAsync(string[] scopes, bool silentOnly);
        Task<string> Logout();
    }
}
