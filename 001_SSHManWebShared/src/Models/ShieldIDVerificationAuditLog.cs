/*
 * Reduces a stored verification session to a smaller audit record with dates, contact identifiers,
 * status, reason, and document country and type. Tenant, names and document expiry are not copied.
 * The parameterless constructor is used for JSON deserialization, and the other constructor maps a
 * session.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIDVerificationAuditLog
    {
        [JsonConstructor]
        public ShieldIDVerificationAuditLog()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException on a null session before copying anything. Strings are
        /// copied as they are, so a null in the session stays null here.
        /// </summary>
        public ShieldIDVerificationAuditLog(DBShieldVeriffSession session)
        {
            ArgumentNullException.ThrowIfNull(session);

            DateCreated = session.DateCreated;
            DateDecided = session.DateDecided;
            Email = session.Email;
            UPN = session.UPN;
            Status = session.Status;
            Reason = session.Reason;
            DocumentCountry = session.DocumentCountry;
            DocumentType = session.DocumentType;
        }

        [JsonPropertyName("Email")]
        public string Email { get; set; } = string.Empty;

        [JsonPropertyName("UPN")]
        public string UPN { get; set; } = string.Empty;

        [JsonPropertyName("DateCreated")]
        public DateTimeOffset DateCreated { get; set; }

        [JsonPropertyName("DateDecided")]
        public DateTimeOffset? DateDecided { get; set; }

        [JsonPropertyName("Status")]
        public string Status { get; set; } = string.Empty;

        /// <summary>
        /// This has no initializer, unlike the other strings, so it is null when unset or missing
        /// from JSON.
        /// </summary>
        [JsonPropertyName("Reason")]
        public string Reason { get; set; }

        [JsonPropertyName("DocumentCountry")]
        public string DocumentCountry { get; set; } = string.Empty;

        [JsonPropertyName("DocumentType")]
        public string DocumentType { get; set; } = string.Empty;
    }
}
