/*
 * Returns a user's security tokens and token requests together in one response.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldUserSecurityTokensResponse
    {
        [JsonPropertyName("UserName")]
        public string UserName { get; set; } = string.Empty;

        [JsonPropertyName("SecurityTokens")]
        public List<ShieldIdentitySecurityToken> SecurityTokens { get; set; } = new();

        [JsonPropertyName("SecurityTokenRequests")]
        public List<ShieldIdentitySecurityTokenRequest> SecurityTokenRequests { get; set; } = new();

        // Required for deserialization by the client
        [JsonConstructor]
        public ShieldUserSecurityTokensResponse()
        {

        }

        // Create
        public ShieldUserSecurityTokensResponse(string userName, List<ShieldIdentitySecurityToken> securityTokens, List<ShieldIdentitySecurityTokenRequest> securityTokenRequests)
        {
            // Check null
            ArgumentNullException.ThrowIfNull(securityTokens, nameof(securityTokens));
            // Both lists are checked, so a response built this way never holds null collections;
            // userName is not checked and is stored as given.
            ArgumentNullException.ThrowIfNull(securityTokenRequests, nameof(securityTokenRequests));

            // Map
            UserName = userName;
            // List<T> is a reference type and is stored as is, so any later change the caller
            // makes to either list shows up in this response.
            SecurityTokens = securityTokens;
            SecurityTokenRequests = securityTokenRequests;
        }
    }
}
