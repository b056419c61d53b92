/*
 * Request body for unblock options that identifies a security token by serial number and backs it
 * with two PEM attestation certificates, one for the token and one for a key slot.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldGetUnblockOptionsAttestedRequest
{
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("SecurityTokenAttestationCertificatePem")]
    public string SecurityTokenAttestationCertificatePem { get; set; } = string.Empty;

    [JsonPropertyName("SlotAttestationCertificatePem")]
    public string SlotAttestationCertificatePem { get; set; } = string.Empty;

    [JsonConstructor]
    public ShieldGetUnblockOptionsAttestedRequest() { }

    /// <summary>
    /// Assigns all three values exactly as given, with no null or format checks.
    /// </summary>
    public ShieldGetUnblockOptionsAttestedRequest(string serialNumber, string securityTokenAttestationCertificatePem, string slotAttestationCertificatePem)
    {
        SerialNumber = serialNumber;
        SecurityTokenAttestationCertificatePem = securityTokenAttestationCertificatePem;
        SlotAttestationCertificatePem = slotAttestationCertificatePem;
    }
}
