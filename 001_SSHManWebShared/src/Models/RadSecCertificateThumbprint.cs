/*
 * Holds a single accepted RadSec certificate thumbprint with its expiry and an optional friendly
 * name, for JSON exchange. Create strips the tenant, subscription and policy ids from the stored
 * RadiusTlsAcceptedCertificateThumbprint record.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadSecCertificateThumbprint
{
    [JsonPropertyName("Thumbprint")]
    public required string Thumbprint { get; set; } = string.Empty;

    public RadSecCertificateThumbprint()
    {
    }

    [SetsRequiredMembers]
    public RadSecCertificateThumbprint(string thumbprint, DateTime expiration, string? friendlyName)
    {
        Thumbprint = thumbprint;
        Expiration = expiration;
        FriendlyName = friendlyName;
    }

    /// <summary>
    /// Copies the three values as they are, with no check on the thumbprint text or the expiry.
    /// </summary>
    public static RadSecCertificateThumbprint Create(RadiusTlsAcceptedCertificateThumbprint acceptedCertificateThumbprint)
    {
        return new RadSecCertificateThumbprint
        {
            Thumbprint = acceptedCertificateThumbprint.Thumbprint,
            Expiration = acceptedCertificateThumbprint.Expiration,
            FriendlyName = acceptedCertificateThumbprint.FriendlyName
        };
    }

    [JsonPropertyName("Expiration")]
    public required DateTime Expiration { get; set; }

    [JsonPropertyName("FriendlyName")]
    public string? FriendlyName { get; set; }
}
