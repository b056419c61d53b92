/*
 * Carries a started verification session's ID, verification URL, poll secret and expiry. SessionID
 * and PollSecret are the same pair IdentityVerificationStatusRequest carries.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityVerificationSessionModel
    {
        [JsonPropertyName("SessionID")]
        public string SessionID { get; set; } = string.Empty;

        [JsonPropertyName("VerificationURL")]
        public string VerificationURL { get; set; } = string.Empty;

        [JsonPropertyName("PollSecret")]
        public string PollSecret { get; set; } = string.Empty;

        /// <summary>
        /// Without the full constructor or JSON this stays at the DateTimeOffset default value.
        /// </summary>
        [JsonPropertyName("SessionExpiresAt")]
        public DateTimeOffset SessionExpiresAt { get; set; }

        [JsonConstructor]
        public IdentityVerificationSessionModel()
        {
        }

        public IdentityVerificationSessionModel(string sessionID, string verificationURL, string pollSecret, DateTimeOffset sessionExpiresAt)
        {
            SessionID = sessionID;
            VerificationURL = verificationURL;
            PollSecret = pollSecret;
            SessionExpiresAt = sessionExpiresAt;
        }
    }
}
