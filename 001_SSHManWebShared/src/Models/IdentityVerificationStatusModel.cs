/*
 * Carries a verification session's reported status, an optional token with its expiry, and a
 * message. The two helpers test Status against fixed strings, ignoring case.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityVerificationStatusModel
    {
        [JsonPropertyName("SessionID")]
        public string SessionID { get; set; } = string.Empty;

        [JsonPropertyName("Status")]
        public string Status { get; set; } = string.Empty;

        [JsonPropertyName("Token")]
        public string Token { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, so a missing token expiry stays null instead of taking a default time.
        /// </summary>
        [JsonPropertyName("TokenExpiresAt")]
        public DateTimeOffset? TokenExpiresAt { get; set; }

        [JsonPropertyName("Message")]
        public string Message { get; set; } = string.Empty;

        [JsonConstructor]
        public IdentityVerificationStatusModel()
        {
        }

        public IdentityVerificationStatusModel(string sessionID, string status, string token, string message, DateTimeOffset? tokenExpiresAt)
        {
            SessionID = sessionID;
            Status = status;
            Token = token;
            Message = message;
            TokenExpiresAt = tokenExpiresAt;
        }

        /// <summary>
        /// "approved" and "APPROVED" also return true; an empty or any other status returns false.
        /// </summary>
        public bool IsApproved()
        {
            return string.Equals(Status, "Approved", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches only the exact word ResubmissionRequested, ignoring case; any other status,
        /// including "Approved", returns false.
        /// </summary>
        public bool IsResubmissionRequested()
        {
            return string.Equals(Status, "ResubmissionRequested", StringComparison.OrdinalIgnoreCase);
        }
    }
}
