using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// View-model containing information about a security token to register to a tenant
/// </summary>
public class ShieldSecurityTokenToRegister
{
    /// <summary>
    /// The manufacturer serial number of the security token
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// The Cyretro model of the security token registered
    /// </summary>
    [JsonPropertyName("SecurityTokenType")]
    public string SecurityTokenType { get; set; } = string.Empty;

    /// <summary>
    /// .NET Constructor is used by the system when deserializing this object
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenToRegister() { }

    /// <summary>
    /// .NET Constructor
    /// </summary>
    public ShieldSecurityTokenToRegister(string serialNumber,
                                         string securityTokenType)
    {
        // Values are stored without validation. An empty type can later make HasSecurityTokenType
        // return false.
        SerialNumber = serialNumber;
        SecurityTokenType = securityTokenType;
    }

    /// <summary>
    /// .NET Constructor
    /// </summary>
    public ShieldSecurityTokenToRegister(string serialNumber,
                                         string securityTokenType,
                                         string? securityTokenAttestationCertificatePem,
                                         string? slotAttestationCertificatePem = null) : this(serialNumber, securityTokenType)
    {
        // Either certificate may be null. The slot certificate defaults to null when omitted.
        SecurityTokenAttestationCertificatePem = securityTokenAttestationCertificatePem;
        SlotAttestationCertificatePem = slotAttestationCertificatePem;
    }

    /// <summary>
    /// The manufacturer security token attestation certificate in PEM format, if provided
    /// </summary>
    [JsonPropertyName("SecurityTokenAttestationCertificatePem")]
    public string? SecurityTokenAttestationCertificatePem { get; set; }

    /// <summary>
    /// The manufacturer slot attestation certificate in PEM format, if provided
    /// </summary>
    [JsonPropertyName("SlotAttestationCertificatePem")]
    public string? SlotAttestationCertificatePem { get; set; }

    /// <summary>
    /// If the security token has an attestation certificate
    /// </summary>
    public bool HasAttestation()
    {
        // A whitespace-only PEM counts as no attestation. The content itself is not parsed or
        // validated.
        return !string.IsNullOrWhiteSpace(SecurityTokenAttestationCertificatePem);
    }

    /// <summary>
    /// If the slot has an attestation certificate
    /// </summary>
    public bool HasSlotAttestation()
    {
        // This check is independent of HasAttestation, so a token can report a slot certificate
        // without a token certificate.
        return !string.IsNullOrWhiteSpace(SlotAttestationCertificatePem);
    }

    /// <summary>
    /// If the token serial number could be mapped to a known model
    /// </summary>
    public bool HasSecurityTokenType()
    {
        // A blank or whitespace-only type counts as unmapped.
        return !string.IsNullOrWhiteSpace(SecurityTokenType);
    }
}
