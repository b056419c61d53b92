/*
 * Projects a stored smart card certificate row into the audit log entry shape returned to clients,
 * renaming some fields on the way.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents a smart card certificate audit log entry received from the CyretroShield API
/// </summary>
public class ShieldSmartCardCertificateAuditLog
{
    /// <summary>
    /// Used for deserialization. The dates then default to DateTimeOffset's minimum value and the
    /// strings to empty.
    /// </summary>
    [JsonConstructor]
    public ShieldSmartCardCertificateAuditLog() { }

    public ShieldSmartCardCertificateAuditLog(DBShieldSmartCardCertificate certificate)
    {
        // A null row throws before any property is copied.
        ArgumentNullException.ThrowIfNull(certificate, nameof(certificate));

        RequestDate             = certificate.RequestDate;
        ExpiryDate              = certificate.ExpiryDate;
        // The token serial number is published as SerialNumber, kept apart from the certificate's
        // own serial in CertificateSerialNumber.
        SerialNumber            = certificate.SecurityTokenSerialNumber;
        CertificateSerialNumber = certificate.CertificateSerialNumber;
        UserName                = certificate.UserName;
        KeySlot                 = certificate.KeySlot;
        AuthType                = certificate.AuthType;
        // RequestedBy carries the row's AuthGuid value unchanged, and no name lookup is done here.
        RequestedBy             = certificate.AuthGuid;
        Attested                = certificate.Attested;
        ServerHeldKey           = certificate.ServerHeldKey;
        Revoked                 = certificate.Revoked;
        // Copied as is, and the property is nullable, so a null reaches the JSON unchanged.
        RevocationReason        = certificate.RevocationReason;
    }

    /// <summary>
    /// UTC timestamp when the certificate was issued
    /// </summary>
    [JsonPropertyName("RequestDate")]
    public DateTimeOffset RequestDate { get; set; }

    /// <summary>
    /// UTC timestamp when the certificate expires
    /// </summary>
    [JsonPropertyName("ExpiryDate")]
    public DateTimeOffset ExpiryDate { get; set; }

    /// <summary>
    /// Hardware security token serial number
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("CertificateSerialNumber")]
    public string CertificateSerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("KeySlot")]
    public string KeySlot { get; set; } = string.Empty;

    [JsonPropertyName("AuthType")]
    public string AuthType { get; set; } = string.Empty;

    [JsonPropertyName("RequestedBy")]
    public string RequestedBy { get; set; } = string.Empty;

    /// <summary>
    /// Attested, ServerHeldKey and Revoked are copied straight from the row, and with the
    /// parameterless constructor they default to false.
    /// </summary>
    [JsonPropertyName("Attested")]
    public bool Attested { get; set; }

    [JsonPropertyName("ServerHeldKey")]
    public bool ServerHeldKey { get; set; }

    [JsonPropertyName("Revoked")]
    public bool Revoked { get; set; }

    [JsonPropertyName("RevocationReason")]
    public string? RevocationReason { get; set; }
}
