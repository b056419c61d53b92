/*
 * Carries one verification token string, which starts empty until set by the JSON or the
 * constructor.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityVerificationTokenRequest
    {
        [JsonPropertyName("Token")]
        public string Token { get; set; } = string.Empty;

        [JsonConstructor]
        public IdentityVerificationTokenRequest()
        {
        }

        public IdentityVerificationTokenRequest(string token)
        {
            Token = token;
        }
    }
}
