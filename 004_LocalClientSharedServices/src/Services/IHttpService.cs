/*
 * Contract for sending one HTTP request and returning an APIResultModel.
 */
using SSHManWeb.Shared.Models;

namespace LocalClientSharedServices.Services
{
    public interface IHttpService
    {
        Task<APIResultModel> CallGenericAsync(string url, string jsonPayload, string token, HttpMethod method);
    }
}
