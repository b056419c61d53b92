/*
 * Stored record of a CA accepted for RADIUS TLS for one tenant, subscription and policy. It
 * carries the PEM, the Ezca settings, an IgnoreCRL flag and a public-key hash. The two copy
 * constructors build it from an existing record with a new subscription id, or from a
 * RadSecCertificateAuthority plus ids. The static ComputePublicKeyHash overloads fill
 * PublicKeyHash.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadiusTlsAcceptedCertificateAuthority
{
    /// <summary>
    /// Sets empty defaults for the required strings. Without SetsRequiredMembers, callers using new
    /// still have to set them in an initializer, which overwrites these values.
    /// </summary>
    public RadiusTlsAcceptedCertificateAuthority()
    {
        Thumbprint = string.Empty;
        SubscriptionId = string.Empty;
        PolicyId = string.Empty;
        TenantId = string.Empty;
        CertificatePem = string.Empty;
        IsEzca = false;
    }

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public RadiusTlsAcceptedCertificateAuthority(RadiusTlsAcceptedCertificateAuthority authority, string subscriptionId)
    {
        Thumbprint = authority.Thumbprint;
        SubscriptionId = subscriptionId;
        PolicyId = authority.PolicyId;
        TenantId = authority.TenantId;
        CertificatePem = authority.CertificatePem;
        IsEzca = authority.IsEzca;
        EzcaCAID = authority.EzcaCAID;
        EzcaWorkerId = authority.EzcaWorkerId;
        EzcaLocation = authority.EzcaLocation;
        IgnoreCRL = authority.IgnoreCRL;
        PublicKeyHash = authority.PublicKeyHash;
    }

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    [System.Runtime.Versioning.UnsupportedOSPlatform("browser")]
    public RadiusTlsAcceptedCertificateAuthority(RadSecCertificateAuthority certificateAuthority, string tenantId, string subscriptionId, string policyId)
    {
        Thumbprint = certificateAuthority.Thumbprint;
        SubscriptionId = subscriptionId;
        PolicyId = policyId;
        TenantId = tenantId;
        CertificatePem = certificateAuthority.CertificatePem;
        IsEzca = certificateAuthority.IsEzca;
        EzcaCAID = certificateAuthority.EzcaCAID;
        EzcaWorkerId = certificateAuthority.EzcaWorkerId;
        EzcaLocation = certificateAuthority.EzcaLocation;
        IgnoreCRL = certificateAuthority.IgnoreCRL;
        PublicKeyHash = ComputePublicKeyHash(certificateAuthority.CertificatePem);
    }

    [System.Runtime.Versioning.UnsupportedOSPlatform("browser")]
    public static string ComputePublicKeyHash(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        ArgumentNullException.ThrowIfNull(certificate);
        return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(certificate.PublicKey.ExportSubjectPublicKeyInfo()));
    }

    [System.Runtime.Versioning.UnsupportedOSPlatform("browser")]
    public static string ComputePublicKeyHash(string certificatePem)
    {
        // A null PEM throws ArgumentNullException, and an empty or whitespace-only PEM throws
        // ArgumentException.
        ArgumentException.ThrowIfNullOrWhiteSpace(certificatePem);
        // The parsed certificate is disposed when the method returns. Only the hex string leaves
        // it.
        using var cert = System.Security.Cryptography.X509Certificates.X509Certificate2.CreateFromPem(certificatePem.AsSpan());
        return ComputePublicKeyHash(cert);
    }

    [StringLength(256)]
    [JsonPropertyName("Thumbprint")]
    [Required]
    public required string Thumbprint { get; set; }

    [StringLength(128)]
    [JsonPropertyName("SubscriptionId")]
    [Required]
    public required string SubscriptionId { get; set; }

    [StringLength(128)]
    [JsonPropertyName("PolicyId")]
    [Required]
    public required string PolicyId { get; set; }

    [StringLength(128)]
    [JsonPropertyName("TenantId")]
    [Required]
    public required string TenantId { get; set; }

    [JsonPropertyName("CertificatePem")]
    [Required]
    public required string CertificatePem { get; set; }

    [JsonPropertyName("IsEzca")]
    public bool IsEzca { get; set; }

    [JsonPropertyName("EzcaCAID")]
    public string? EzcaCAID { get; set; }

    [JsonPropertyName("EzcaWorkerId")]
    public string? EzcaWorkerId { get; set; }

    [JsonPropertyName("EzcaLocation")]
    public string? EzcaLocation { get; set; }

    [JsonPropertyName("IgnoreCRL")]
    public bool IgnoreCRL { get; set; }

    /// <summary>
    /// This is optional. It is null when a record was created without a hash, and the copy
    /// constructor carries that null forward.
    /// </summary>
    [StringLength(64)]
    [JsonPropertyName("PublicKeyHash")]
    public string? PublicKeyHash { get; set; }
}
