/*
 * Summarizes a per-tenant lifecycle run: an outcome string, a message, and counts of accounts
 * checked, accounts deleted, tokens retired and certificates revoked. The constructors telescope:
 * each chains to the next smaller one and adds counts, so any count not passed stays 0.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityLifecycleResult
    {
        [JsonConstructor]
        public ShieldIdentityLifecycleResult()
        {
        }

        public ShieldIdentityLifecycleResult(string tenantID, string outcome, string message)
        {
            TenantID = tenantID;
            Outcome = outcome;
            Message = message;
        }

        /// <summary>
        /// Example: (tenant, outcome, 5, message) gives AccountsChecked 5, with AccountsDeleted,
        /// TokensRetired and CertificatesRevoked left at 0.
        /// </summary>
        public ShieldIdentityLifecycleResult(string tenantID, string outcome, int accountsChecked, string message) : this(tenantID, outcome, message)
        {
            AccountsChecked = accountsChecked;
        }

        public ShieldIdentityLifecycleResult(string tenantID, string outcome, int accountsChecked, int accountsDeleted, string message) : this(tenantID, outcome, accountsChecked, message)
        {
            AccountsDeleted = accountsDeleted;
        }

        /// <summary>
        /// Runs the whole chain. Tenant, outcome and message are set first, then accounts checked,
        /// then accounts deleted, and finally tokens and certificates.
        /// </summary>
        public ShieldIdentityLifecycleResult(string tenantID, string outcome, int accountsChecked, int accountsDeleted, int tokensRetired, int certificatesRevoked, string message) : this(tenantID, outcome, accountsChecked, accountsDeleted, message)
        {
            TokensRetired = tokensRetired;
            CertificatesRevoked = certificatesRevoked;
        }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("Outcome")]
        public string Outcome { get; set; } = string.Empty;

        [JsonPropertyName("AccountsChecked")]
        public int AccountsChecked { get; set; }

        [JsonPropertyName("AccountsDeleted")]
        public int AccountsDeleted { get; set; }

        [JsonPropertyName("TokensRetired")]
        public int TokensRetired { get; set; }

        [JsonPropertyName("CertificatesRevoked")]
        public int CertificatesRevoked { get; set; }

        [JsonPropertyName("Message")]
        public string Message { get; set; } = string.Empty;
    }
}
