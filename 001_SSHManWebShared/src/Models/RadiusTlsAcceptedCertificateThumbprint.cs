/*
 * Stored record of one accepted certificate thumbprint scoped to a tenant, subscription and
 * policy, with an expiry and an optional friendly name. It has no JSON attributes, so serialized
 * names are the property names. The parameterless constructor sets an Expiration of
 * DateTime.MaxValue, meaning no expiry, and empty ids. The second copy constructor duplicates a
 * record under another subscription.
 */
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models;

public class RadiusTlsAcceptedCertificateThumbprint
{
    /// <summary>
    /// As in the sibling authority class, an object initializer must still supply every required
    /// member and overwrites these defaults.
    /// </summary>
    public RadiusTlsAcceptedCertificateThumbprint()
    {
        Thumbprint = string.Empty;
        Expiration = DateTime.MaxValue;
        SubscriptionId = string.Empty;
        PolicyId = string.Empty;
        TenantId = string.Empty;
    }

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public RadiusTlsAcceptedCertificateThumbprint(string thumbprint, DateTime expiration, string tenantId, string subscriptionId, string policyId, string friendlyName)
    {
        Thumbprint = thumbprint;
        Expiration = expiration;
        TenantId = tenantId;
        SubscriptionId = subscriptionId;
        PolicyId = policyId;
        FriendlyName = friendlyName;
    }

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public RadiusTlsAcceptedCertificateThumbprint(RadiusTlsAcceptedCertificateThumbprint radiusTlsAcceptedCertificateThumbprint, string subscriptionId)
    {
        Thumbprint = radiusTlsAcceptedCertificateThumbprint.Thumbprint;
        Expiration = radiusTlsAcceptedCertificateThumbprint.Expiration;
        SubscriptionId = subscriptionId;
        PolicyId = radiusTlsAcceptedCertificateThumbprint.PolicyId;
        TenantId = radiusTlsAcceptedCertificateThumbprint.TenantId;
        FriendlyName = radiusTlsAcceptedCertificateThumbprint.FriendlyName;
    }

    [StringLength(256)]
    [Required]
    public required string Thumbprint { get; set; }

    [Required]
    public required DateTime Expiration { get; set; }

    [StringLength(128)]
    [Required]
    public required string SubscriptionId { get; set; }

    [StringLength(128)]
    [Required]
    public required string PolicyId { get; set; }

    [StringLength(128)]
    [Required]
    public required string TenantId { get; set; }

    /// <summary>
    /// Optional, and the same 128-character limit as the ids applies.
    /// </summary>
    [StringLength(128)]
    public string? FriendlyName { get; set; }
}
