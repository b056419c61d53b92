/*
 * Represents one identity-verification session for a user. It holds whom the session was started
 * for, the expected name taken from the directory record, the session ID and verification URL, and
 * a hash of the poll secret. It also has fields for decision data: verified name, document
 * details, decision code, reason and decision time. The main constructor captures the starting
 * state with Status "Pending"; the decision fields keep their empty or null defaults until
 * assigned. IsPollable and GetSessionExpiry tell callers whether a session may still be polled and
 * when it lapses, measured from DateCreated.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Stores a Veriff identity verification session record against the user's
    /// tenant. One record per session; multiple sessions per user are possible.
    /// </summary>
    public class DBShieldVeriffSession
    {
        [JsonConstructor]
        public DBShieldVeriffSession()
        {
        }

        public DBShieldVeriffSession(
            DBShieldIdentityDomain domain,
            string email,
            AADObjectModel entraUser,
            GraphUserDetailsModel entraDetails,
            string sessionID,
            string verificationURL,
            string vendorGuid,
            string pollSecretHash)
        {
            ArgumentNullException.ThrowIfNull(domain);
            ArgumentNullException.ThrowIfNull(entraUser);
            ArgumentNullException.ThrowIfNull(entraDetails);

            TenantID = domain.TenantID;
            DomainID = domain.DomainID;
            VendorGuid = vendorGuid;
            SessionID = sessionID;
            VerificationURL = verificationURL;
            PollSecretHash = pollSecretHash;
            Email = email.Trim().ToLowerInvariant();
            UPN = entraDetails.UPN ?? string.Empty;
            EntraObjectID = entraUser.ObjectId ?? string.Empty;
            ExpectedFirstName = entraDetails.FirstName ?? string.Empty;
            ExpectedLastName = entraDetails.LastName ?? string.Empty;
            Status = "Pending";
        }

        /// <summary>
        /// TenantID and DomainID are copied from the domain object; the StringLength limits here
        /// and below are validation attributes and do not shorten values assigned in code.
        /// </summary>
        [JsonPropertyName("TenantID")]
        [StringLength(40)]
        public string TenantID { get; set; } = string.Empty;

        /// <summary>Veriff vendor GUID.</summary>
        [JsonPropertyName("VendorGuid")]
        [StringLength(40)]
        public string VendorGuid { get; set; } = string.Empty;

        /// <summary>Veriff session ID.</summary>
        [JsonPropertyName("SessionID")]
        [StringLength(100)]
        public string SessionID { get; set; } = string.Empty;

        [JsonPropertyName("VerificationURL")]
        public string VerificationURL { get; set; } = string.Empty;

        /// <summary>SHA256 hex of the poll secret.</summary>
        [JsonPropertyName("PollSecretHash")]
        [StringLength(64)]
        public string PollSecretHash { get; set; } = string.Empty;

        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; } = string.Empty;

        [JsonPropertyName("Email")]
        [StringLength(256)]
        public string Email { get; set; } = string.Empty;

        [JsonPropertyName("UPN")]
        [StringLength(256)]
        public string UPN { get; set; } = string.Empty;

        [JsonPropertyName("EntraObjectID")]
        [StringLength(40)]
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

        /// <summary>e.g. "Pending" or "ResubmissionRequested"</summary>
        [JsonPropertyName("Status")]
        [StringLength(50)]
        public string Status { get; set; } = "Pending";

        /// <summary>Veriff verification ID for the verified person.</summary>
        [JsonPropertyName("IDVerificationID")]
        [StringLength(40)]
        public string IDVerificationID { get; set; } = string.Empty;

        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 11;

        [JsonPropertyName("DateCreated")]
        public DateTimeOffset DateCreated { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>Veriff numeric decision code</summary>
        [JsonPropertyName("VeriffCode")]
        public int? VeriffCode { get; set; }

        /// <summary>Veriff reason string</summary>
        [JsonPropertyName("Reason")]
        public string? Reason { get; set; }

        /// <summary>
        /// No constructor sets DateDecided, VeriffCode or Reason, so they stay null until assigned.
        /// </summary>
        [JsonPropertyName("DateDecided")]
        public DateTimeOffset? DateDecided { get; set; }

        /// <summary>
        /// The comparisons are exact and case-sensitive; any other status, including one that
        /// differs only in letter case, counts as not pollable.
        /// </summary>
        public bool IsPollable() => Status == "Pending" || Status == "ResubmissionRequested";
        /// <summary>
        /// Expiry is a fixed 60 minutes after DateCreated, so a session created at 10:15 UTC
        /// expires at 11:15 UTC; Status is not considered.
        /// </summary>
        public DateTimeOffset GetSessionExpiry() => DateCreated.AddMinutes(60);
    }
}
