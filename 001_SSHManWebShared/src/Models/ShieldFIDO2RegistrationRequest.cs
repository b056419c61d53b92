/*
 * Request body that registers a FIDO2 authenticator for a user and a token serial number. It
 * carries the authenticator response and, optionally, attestation certificates in PEM form;
 * HasAttestation reports whether both certificates were supplied.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldFIDO2RegistrationRequest
{
    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("Fido2AuthenticationResponse")]
    public Fido2AuthenticationMethodResponse Fido2AuthenticationResponse { get; set; }

    [JsonPropertyName("AuthenticationType")]
    public IdentityAuthenticationType AuthenticationType { get; set; }

    [JsonPropertyName("IDToken")]
    public string IDToken { get; set; } = string.Empty;

    [JsonPropertyName("SecurityTokenAttestationCertificatePem")]
    public string? SecurityTokenAttestationCertificatePem { get; set; }

    [JsonPropertyName("SlotAttestationCertificatePem")]
    public string? SlotAttestationCertificatePem { get; set; }

    [JsonConstructor]
    public ShieldFIDO2RegistrationRequest() { }

    /// <summary>
    /// Leaves IDToken empty and both attestation certificates null, and AuthenticationType defaults
    /// to MFA.
    /// </summary>
    public ShieldFIDO2RegistrationRequest(string userName, string serialNumber, Fido2AuthenticationMethodResponse fido2AuthenticationResponse, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA)
    {
        UserName = userName;
        SerialNumber = serialNumber;
        Fido2AuthenticationResponse = fido2AuthenticationResponse;
        AuthenticationType = authenticationType;
    }

    /// <summary>
    /// Returns true only when both PEM strings hold non-whitespace text. For example, a filled
    /// token certificate with a blank slot certificate yields false.
    /// </summary>
    public bool HasAttestation()
    {
        return !string.IsNullOrWhiteSpace(SecurityTokenAttestationCertificatePem)
            && !string.IsNullOrWhiteSpace(SlotAttestationCertificatePem);
    }
}
