/*
 * Reports three product and onboarding flags as JSON booleans, each false when omitted.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldMyProductsResponse
    {
        [JsonPropertyName("NetworkingEnabled")]
        public bool NetworkingEnabled { get; set; }
        [JsonPropertyName("IdentityEnabled")]
        public bool IdentityEnabled { get; set; }
        [JsonPropertyName("HasOnboardedSecurityToken")]
        public bool HasOnboardedSecurityToken { get; set; }
        [JsonConstructor]
        public ShieldMyProductsResponse() { }
        /// <summary>
        /// All three parameters are booleans in the order of the properties, so swapped arguments
        /// still compile and set the wrong flags.
        /// </summary>
        public ShieldMyProductsResponse(bool networkingEnabled, bool identityEnabled, bool hasOnboardedSecurityToken)
        {
            NetworkingEnabled = networkingEnabled;
            IdentityEnabled = identityEnabled;
            HasOnboardedSecurityToken = hasOnboardedSecurityToken;
        }
    }
}
