/*
 * Merges two kinds of audit record into one JSON row. Each constructor maps one database audit
 * type and fixes the Action text. Challenge records fill Reason but not SerialNumber, and
 * registration records do the reverse, so the unused field stays null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldPasskeyAuditLog
    {
        [JsonPropertyName("Action")]
        public string Action { get; set; } = string.Empty;
        [JsonPropertyName("Date")]
        public DateTimeOffset Date { get; set; }
        [JsonPropertyName("UserName")]
        public string UserName { get; set; } = string.Empty;
        [JsonPropertyName("SerialNumber")]
        public string? SerialNumber { get; set; }
        [JsonPropertyName("Reason")]
        public string? Reason { get; set; }
        [JsonPropertyName("AuthType")]
        public string AuthType { get; set; } = string.Empty;
        [JsonPropertyName("RequestedBy")]
        public string RequestedBy { get; set; } = string.Empty;
        [JsonConstructor]
        public ShieldPasskeyAuditLog() { }
        /// <summary>
        /// Throws ArgumentNullException on null input before reading any field. AuthGUID becomes
        /// RequestedBy.
        /// </summary>
        public ShieldPasskeyAuditLog(DBShieldFIDO2ChallengeAudit challengeAudit)
        {
            ArgumentNullException.ThrowIfNull(challengeAudit, nameof(challengeAudit));
            Date = challengeAudit.DateRequested;
            Action = "Request Passkey Challenge";
            UserName = challengeAudit.UserName;
            Reason = challengeAudit.Reason;
            AuthType = challengeAudit.AuthType;
            RequestedBy = challengeAudit.AuthGUID;
        }
        /// <summary>
        /// Date comes from RequestDate here, not from DateRequested as it does for challenges.
        /// SecurityTokenSerialNumber is mapped to SerialNumber.
        /// </summary>
        public ShieldPasskeyAuditLog(DBShieldFIDO2KeyRegistrationAudit registrationAudit)
        {
            ArgumentNullException.ThrowIfNull(registrationAudit, nameof(registrationAudit));
            Date = registrationAudit.RequestDate;
            Action = "Register Passkey";
            UserName = registrationAudit.UserName;
            SerialNumber = registrationAudit.SecurityTokenSerialNumber;
            AuthType = registrationAudit.AuthType;
            RequestedBy = registrationAudit.AuthGUID;
        }
    }
}
