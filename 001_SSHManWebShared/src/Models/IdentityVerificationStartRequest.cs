/*
 * Carries the single email address sent to start a verification; the parameterless constructor
 * leaves it empty for JSON binding.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityVerificationStartRequest
    {
        [JsonPropertyName("Email")]
        public string Email { get; set; } = string.Empty;

        [JsonConstructor]
        public IdentityVerificationStartRequest()
        {
        }

        public IdentityVerificationStartRequest(string email)
        {
            Email = email;
        }
    }
}
