/*
 * Carries the session ID and poll secret used to ask for a verification session's status. Both
 * start empty when built through the JSON constructor.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityVerificationStatusRequest
    {
        [JsonPropertyName("SessionID")]
        public string SessionID { get; set; } = string.Empty;

        [JsonPropertyName("PollSecret")]
        public string PollSecret { get; set; } = string.Empty;

        [JsonConstructor]
        public IdentityVerificationStatusRequest()
        {
        }

        public IdentityVerificationStatusRequest(string sessionID, string pollSecret)
        {
            SessionID = sessionID;
            PollSecret = pollSecret;
        }
    }
}
