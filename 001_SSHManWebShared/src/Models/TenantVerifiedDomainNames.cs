using System.Collections.Generic;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Immutable verified domain summary for one Entra tenant.
    /// </summary>
    public class TenantVerifiedDomainNames
    {
        /// <summary>
        /// Creates a verified domain summary while preserving Entra's default domain separately.
        /// </summary>
        /// <param name="defaultDomainName">Tenant default domain.</param>
        /// <param name="domainNames">Verified domains, not considering whether their availability is persisted.</param>
        public TenantVerifiedDomainNames(string defaultDomainName, IEnumerable<string> domainNames)
        {
            // The default domain must not be blank; the domain list may be empty but not null.
            System.ArgumentException.ThrowIfNullOrWhiteSpace(defaultDomainName);
            System.ArgumentNullException.ThrowIfNull(domainNames);

            // Trimmed and lowercased, so " Contoso.COM " becomes "contoso.com" and compares
            // consistently.
            DefaultDomainName = defaultDomainName.Trim().ToLowerInvariant();
            // The default domain is kept apart from this list and not added to it.
            DomainNames = IdentityAliasService.NormalizeDomainNames(domainNames);
        }

        /// <summary>
        /// Tenant default domain, trimmed and in lower case.
        /// </summary>
        public string DefaultDomainName { get; }

        /// <summary>
        /// Verified domains, not considering whether their availability is persisted.
        /// </summary>
        public List<string> DomainNames { get; }
    }
}
