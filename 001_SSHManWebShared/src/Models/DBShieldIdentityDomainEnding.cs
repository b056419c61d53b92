/*
 * Pairs one domain ending with a tenant ID. The two-argument constructor stores the ending in a
 * normalized form.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldIdentityDomainEnding
    {
        [JsonPropertyName("DomainEnding"), StringLength(256)]
        public string DomainEnding { get; set; } = string.Empty;

        [JsonPropertyName("TenantID"), StringLength(40)]
        public string TenantID { get; set; } = string.Empty;

        public DBShieldIdentityDomainEnding()
        {
        }

        public DBShieldIdentityDomainEnding(string tenantID, string domainEnding)
        {
            TenantID = tenantID;
            // Trims and lower-cases the ending, so " Example.COM " is stored as "example.com". The
            // setters store values unchanged.
            DomainEnding = domainEnding.Trim().ToLowerInvariant();
        }
    }
}
