/*
 * Stores one extra domain ending attached to an identity domain, keyed by the tenant, subscription
 * and domain IDs copied from that domain. The building constructor validates and normalizes the
 * ending, and BelongsTo matches a record to its domain by those three keys.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldAdditionalDomainEnding
    {
        [JsonPropertyName("TenantID")]
        [StringLength(40)]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        [StringLength(40)]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; } = string.Empty;

        [JsonPropertyName("DomainEnding")]
        [StringLength(256)]
        public string DomainEnding { get; set; } = string.Empty;

        public DBShieldAdditionalDomainEnding() { }

        public DBShieldAdditionalDomainEnding(DBShieldIdentityDomain dbDomain, IdentityAdditionalDomainEndingDetails domainEndingDetails)
        {
            ArgumentNullException.ThrowIfNull(dbDomain);
            ArgumentNullException.ThrowIfNull(domainEndingDetails);
            // A null, empty or whitespace ending throws, and the exception names the details
            // parameter rather than its DomainEnding property.
            ArgumentException.ThrowIfNullOrWhiteSpace(domainEndingDetails.DomainEnding, nameof(domainEndingDetails));

            TenantID = dbDomain.TenantID;
            SubscriptionID = dbDomain.SubscriptionID;
            DomainID = dbDomain.DomainID;
            // Trimmed and lower-cased with the invariant culture, so " Corp.Example " is stored as
            // "corp.example" whatever the caller's locale.
            DomainEnding = domainEndingDetails.DomainEnding.Trim().ToLowerInvariant();
        }

        public bool BelongsTo(DBShieldIdentityDomain dbDomain)
        {
            ArgumentNullException.ThrowIfNull(dbDomain);

            // Ordinal, case-sensitive equality on all three keys; DomainEnding itself is not
            // compared.
            return TenantID == dbDomain.TenantID
                && SubscriptionID == dbDomain.SubscriptionID
                && DomainID == dbDomain.DomainID;
        }
    }
}
