/*
 * Carries a certificate issuance request for one token serial. It holds a primary certificate
 * request with an optional slot attestation, an optional secondary request and attestation pair,
 * an authentication type and a FIDO2-off flag. The Has methods treat null, empty and whitespace
 * PEM text alike as absent.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIssueCertificatesRequest
    {
        [JsonConstructor]
        public ShieldIssueCertificatesRequest()
        {
        }

        /// <summary>
        /// Only the first four arguments are required. The secondary PEMs default to null,
        /// AuthenticationType to MFA and Fido2TurnedOff to false.
        /// </summary>
        public ShieldIssueCertificatesRequest(string userName, string serialNumber, string certificateRequestPem, string slotAttestationCertificatePem, string secondaryCertificateRequestPem = null, string secondarySlotAttestationCertificatePem = null, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA, bool fido2TurnedOff = false)
        {
            UserName = userName;
            SerialNumber = serialNumber;
            CertificateRequestPem = certificateRequestPem;
            SlotAttestationCertificatePem = slotAttestationCertificatePem;
            SecondaryCertificateRequestPem = secondaryCertificateRequestPem;
            SecondarySlotAttestationCertificatePem = secondarySlotAttestationCertificatePem;
            AuthenticationType = authenticationType;
            Fido2TurnedOff = fido2TurnedOff;
        }

        [JsonPropertyName("UserName")]
        public string UserName { get; set; } = string.Empty;

        [JsonPropertyName("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// No constructor sets IDToken, so it stays empty unless assigned or read from JSON.
        /// </summary>
        [JsonPropertyName("IDToken")]
        public string IDToken { get; set; } = string.Empty;

        [JsonPropertyName("CertificateRequestPem")]
        public string CertificateRequestPem { get; set; } = string.Empty;

        /// <summary>
        /// Deserialization or the parameterless constructor leaves this at the enum's zero value;
        /// only the other constructor defaults it to MFA.
        /// </summary>
        [JsonPropertyName("AuthenticationType")]
        public IdentityAuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// Unlike the required strings, this and the two secondary PEMs have no initializer, so
        /// they are null when unset.
        /// </summary>
        [JsonPropertyName("SlotAttestationCertificatePem")]
        public string SlotAttestationCertificatePem { get; set; }

        [JsonPropertyName("SecondaryCertificateRequestPem")]
        public string SecondaryCertificateRequestPem { get; set; }

        [JsonPropertyName("SecondarySlotAttestationCertificatePem")]
        public string SecondarySlotAttestationCertificatePem { get; set; }

        [JsonPropertyName("Fido2TurnedOff")]
        public bool Fido2TurnedOff { get; set; }

        public bool HasSlotAttestation() => !string.IsNullOrWhiteSpace(SlotAttestationCertificatePem);

        public bool HasSecondaryCertificateRequest() => !string.IsNullOrWhiteSpace(SecondaryCertificateRequestPem);

        public bool HasSecondarySlotAttestation() => !string.IsNullOrWhiteSpace(SecondarySlotAttestationCertificatePem);
    }
}
