/*
 * Describes one certificate authority accepted for RadSec, serialized to JSON with the names given
 * in the attributes. It can be built by hand from stored values, by parsing a PEM, by re-basing an
 * existing entry onto a new certificate, or from a RadiusTlsAcceptedCertificateAuthority record
 * through Create. The paths that parse certificates are marked unsupported in the browser. In
 * those paths the thumbprint, subject and expiry always come from the certificate. Only the Ezca
 * fields and IgnoreCRL come from the caller or the source entry.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadSecCertificateAuthority
{
    [JsonPropertyName("Thumbprint")]
    public required string Thumbprint { get; set; } = string.Empty;

    [JsonPropertyName("CertificatePEM")]
    public required string CertificatePem { get; set; } = string.Empty;

    [JsonPropertyName("SubjectName")]
    public required string SubjectName { get; set; } = string.Empty;

    /// <summary>
    /// Used by System.Text.Json. Because the members are required and this constructor does not set
    /// them, deserialization fails unless the JSON carries Thumbprint, CertificatePEM, SubjectName
    /// and ExpirationDate.
    /// </summary>
    [JsonConstructor]
    public RadSecCertificateAuthority()
    {
    }

    /// <summary>
    /// Takes every value as given without parsing certificatePem. The caller must keep the four
    /// values consistent. IsEzca stays false and IgnoreCRL stays false.
    /// </summary>
    [SetsRequiredMembers]
    public RadSecCertificateAuthority(string thumbprint, string certificatePem, string subjectName, DateTime expirationDate)
    {
        Thumbprint = thumbprint;
        CertificatePem = certificatePem;
        SubjectName = subjectName;
        ExpirationDate = expirationDate;
    }

    [UnsupportedOSPlatform("browser")]
    [SetsRequiredMembers]
    public RadSecCertificateAuthority(string certificatePem, string? ezcaCAID, string? ezcaWorkerId, string? ezcaLocation)
    {
        // CreateFromPem throws a CryptographicException when the text holds no readable
        // certificate. No other field is set in that case.
        X509Certificate2 certificate = X509Certificate2.CreateFromPem(certificatePem.AsSpan());
        Thumbprint = certificate.Thumbprint;
        CertificatePem = certificatePem;
        SubjectName = certificate.SubjectName.Name;
        ExpirationDate = certificate.NotAfter;
        // This path always marks the entry as Ezca. Any of the three ids may still be null.
        IsEzca = true;
        EzcaCAID = ezcaCAID;
        EzcaWorkerId = ezcaWorkerId;
        EzcaLocation = ezcaLocation;
    }

    [UnsupportedOSPlatform("browser")]
    [SetsRequiredMembers]
    public RadSecCertificateAuthority(RadSecCertificateAuthority settingsSource, X509Certificate2 certificate, string certificatePem, bool isDescribedCertificate)
    {
        // The three checks run before anything is assigned, so a null source or certificate, or a
        // blank PEM, leaves no half-built object.
        ArgumentNullException.ThrowIfNull(settingsSource);
        ArgumentNullException.ThrowIfNull(certificate);
        ArgumentException.ThrowIfNullOrWhiteSpace(certificatePem);
        // The thumbprint, subject and expiry come from the certificate object and certificatePem
        // is not parsed, so the caller must pass a PEM that matches that certificate.
        Thumbprint = certificate.Thumbprint;
        CertificatePem = certificatePem;
        SubjectName = certificate.SubjectName.Name;
        ExpirationDate = certificate.NotAfter;
        IgnoreCRL = settingsSource.IgnoreCRL;
        // When isDescribedCertificate is false, the Ezca flag and ids keep their defaults of false
        // and null. IgnoreCRL is carried over either way.
        if (isDescribedCertificate)
        {
            IsEzca = settingsSource.IsEzca;
            EzcaCAID = settingsSource.EzcaCAID;
            EzcaWorkerId = settingsSource.EzcaWorkerId;
            EzcaLocation = settingsSource.EzcaLocation;
        }
    }

    /// <summary>
    /// Turns a stored accepted-CA record back into this model. The subject and expiry are read from
    /// the stored PEM rather than stored separately, and the tenant, subscription and policy ids
    /// are dropped.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static RadSecCertificateAuthority Create(RadiusTlsAcceptedCertificateAuthority acceptedCertificateAuthority)
    {
        X509Certificate2 certificate = X509Certificate2.CreateFromPem(acceptedCertificateAuthority.CertificatePem.AsSpan());
        // The comparison is exact string equality. X509Certificate2.Thumbprint gives uppercase
        // hex, so a stored thumbprint in lowercase, or one for another certificate, throws
        // ArgumentOutOfRangeException.
        ArgumentOutOfRangeException.ThrowIfNotEqual(acceptedCertificateAuthority.Thumbprint, certificate.Thumbprint, "acceptedCertificateAuthority.Thumbprint");
        return new RadSecCertificateAuthority
        {
            Thumbprint = acceptedCertificateAuthority.Thumbprint,
            CertificatePem = acceptedCertificateAuthority.CertificatePem,
            SubjectName = certificate.SubjectName.Name,
            ExpirationDate = certificate.NotAfter,
            IsEzca = acceptedCertificateAuthority.IsEzca,
            EzcaCAID = acceptedCertificateAuthority.EzcaCAID,
            EzcaWorkerId = acceptedCertificateAuthority.EzcaWorkerId,
            EzcaLocation = acceptedCertificateAuthority.EzcaLocation,
            IgnoreCRL = acceptedCertificateAuthority.IgnoreCRL
        };
    }

    [JsonPropertyName("ExpirationDate")]
    public required DateTime ExpirationDate { get; set; }

    [JsonPropertyName("IsEZCA")]
    public bool IsEzca { get; set; }

    [JsonPropertyName("EZCACAID")]
    public string? EzcaCAID { get; set; }

    [JsonPropertyName("EZCAWorkerID")]
    public string? EzcaWorkerId { get; set; }

    [JsonPropertyName("EZCALocation")]
    public string? EzcaLocation { get; set; }

    [JsonPropertyName("IgnoreCRL")]
    public bool IgnoreCRL { get; set; }
}
