/*
 * Builds a verification event from a stored verification session. It copies tenant, identity,
 * expected and verified names, document data, status, code, reason and dates. Instead of the
 * session's raw verification ID, it carries an audit ID derived through
 * IdentityVerificationTokenService.GetAuditID, which ties this model to that static method.
 * EventID starts at 11, and the session constructor does not change it.
 */
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityVerificationEvent
    {
        [JsonConstructor]
        public ShieldIdentityVerificationEvent()
        {
        }

        /// <summary>
        /// Throws on a null session. Every field except EventID and the audit ID is a plain copy,
        /// so nulls in the session pass through.
        /// </summary>
        public ShieldIdentityVerificationEvent(DBShieldVeriffSession session)
        {
            ArgumentNullException.ThrowIfNull(session);

            TenantID = session.TenantID;
            VendorGuid = session.VendorGuid;
            DomainID = session.DomainID;
            Email = session.Email;
            UPN = session.UPN;
            EntraObjectID = session.EntraObjectID;
            ExpectedFirstName = session.ExpectedFirstName;
            ExpectedLastName = session.ExpectedLastName;
            VerifiedFirstName = session.VerifiedFirstName;
            VerifiedLastName = session.VerifiedLastName;
            DocumentCountry = session.DocumentCountry;
            DocumentType = session.DocumentType;
            DocumentExpiry = session.DocumentExpiry;
            Status = session.Status;
            VeriffCode = session.VeriffCode;
            Reason = session.Reason;
            // The session's verification ID itself is not stored on the event; only the derived
            // audit ID is, so the raw ID cannot be read from this object.
            IDVerificationAuditID = IdentityVerificationTokenService.GetAuditID(session.IDVerificationID);
            DateCreated = session.DateCreated;
            DateDecided = session.DateDecided;
        }

        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 11;

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("VendorGuid")]
        public string VendorGuid { get; set; } = string.Empty;

        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; } = string.Empty;

        [JsonPropertyName("Email")]
        public string Email { get; set; } = string.Empty;

        [JsonPropertyName("UPN")]
        public string UPN { get; set; } = string.Empty;

        [JsonPropertyName("EntraObjectID")]
        public string EntraObjectID { get; set; } = string.Empty;

        [JsonPropertyName("ExpectedFirstName")]
        public string ExpectedFirstName { get; set; } = string.Empty;

        [JsonPropertyName("ExpectedLastName")]
        public string ExpectedLastName { get; set; } = string.Empty;

        [JsonPropertyName("VerifiedFirstName")]
        public string VerifiedFirstName { get; set; } = string.Empty;

        [JsonPropertyName("VerifiedLastName")]
        public string VerifiedLastName { get; set; } = string.Empty;

        [JsonPropertyName("DocumentCountry")]
        public string DocumentCountry { get; set; } = string.Empty;

        [JsonPropertyName("DocumentType")]
        public string DocumentType { get; set; } = string.Empty;

        [JsonPropertyName("DocumentExpiry")]
        public string DocumentExpiry { get; set; } = string.Empty;

        [JsonPropertyName("Status")]
        public string Status { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, so a missing code stays null instead of becoming 0.
        /// </summary>
        [JsonPropertyName("VeriffCode")]
        public int? VeriffCode { get; set; }

        /// <summary>
        /// This has no initializer, unlike the empty-string defaults around it, so Reason is null
        /// when unset.
        /// </summary>
        [JsonPropertyName("Reason")]
        public string Reason { get; set; }

        [JsonPropertyName("IDVerificationAuditID")]
        public string IDVerificationAuditID { get; set; } = string.Empty;

        [JsonPropertyName("DateCreated")]
        public DateTimeOffset DateCreated { get; set; }

        [JsonPropertyName("DateDecided")]
        public DateTimeOffset? DateDecided { get; set; }
    }
}
