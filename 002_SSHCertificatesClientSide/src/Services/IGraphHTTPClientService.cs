/*
 * Declares five asynchronous operations over AADObjectModel values: validating a list of owners,
 * two searches by string, and getting a single user ID and user object.
 */
using System.Threading.Tasks;
using SSHManWeb.Shared.Models;
using System.Collections.Generic;

namespace SSHCertificatesClientSide.Services
{
    public interface IGraphHTTPClientService
    {
        Task ValidateOwnersAsync(List<AADObjectModel> owners);
        Task<List<AADObjectModel>> SearchUsersAndGroups(string searchstring);
        Task<List<AADObjectModel>> SearchAllObjects(string searchstring);
        Task<string> GetMyUserID();
        Task<AADObjectModel> GetMyUserObject();
    }
}
