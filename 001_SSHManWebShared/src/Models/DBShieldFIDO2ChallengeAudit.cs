/*
 * Describes one audit record of a FIDO2 challenge request, stamped on creation with a new GUID and
 * the current UTC time.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldFIDO2ChallengeAudit
    {
        [JsonPropertyName("AuditID")]
        public string AuditID { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        /// <summary>
        /// Defaults to 9 and neither constructor changes it, so each record built here carries that
        /// event ID.
        /// </summary>
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 9;

        [JsonPropertyName("Reason")]
        public string Reason { get; set; }

        [JsonPropertyName("UserName")]
        public string UserName { get; set; }

        [JsonPropertyName("AuthType")]
        public string AuthType { get; set; }

        [JsonPropertyName("AuthGUID")]
        public string AuthGUID { get; set; }

        [JsonPropertyName("DateRequested")]
        public DateTimeOffset DateRequested { get; set; } = DateTimeOffset.UtcNow;

        public DBShieldFIDO2ChallengeAudit()
        {
        }

        /// <summary>
        /// Copies the five strings as given without checks; AuditID, EventID and DateRequested keep
        /// their defaults.
        /// </summary>
        public DBShieldFIDO2ChallengeAudit(string tenantID,
                                           string reason,
                                           string userName,
                                           string authType,
                                           string authGUID)
        {
            TenantID = tenantID;
            Reason = reason;
            UserName = userName;
            AuthType = authType;
            AuthGUID = authGUID;
        }
    }
}
