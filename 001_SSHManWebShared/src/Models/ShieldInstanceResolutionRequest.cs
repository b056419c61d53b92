/*
 * Carries a single domain ending as the input to instance resolution.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldInstanceResolutionRequest
    {
        [JsonConstructor]
        public ShieldInstanceResolutionRequest()
        {
        }

        /// <summary>
        /// Stores the ending as given, with no trimming or case change.
        /// </summary>
        public ShieldInstanceResolutionRequest(string domainEnding)
        {
            DomainEnding = domainEnding;
        }

        [JsonPropertyName("DomainEnding")]
        public string DomainEnding { get; set; } = string.Empty;
    }
}
