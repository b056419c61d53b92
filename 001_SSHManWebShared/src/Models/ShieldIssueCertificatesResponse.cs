/*
 * Carries the result of a certificate issue as JSON: a certificate with its key slot and the PEM
 * text of the issuing and root CA certificates. It can also carry a secondary certificate, key
 * slot and private key. The JSON names match the property names exactly, so renaming a C# property
 * does not change the wire format unless its attribute changes too.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIssueCertificatesResponse
    {
        [JsonPropertyName("CertificatePem")]
        public string CertificatePem { get; set; } = string.Empty;
        [JsonPropertyName("KeySlot")]
        public string KeySlot { get; set; } = string.Empty;
        [JsonPropertyName("IssuingCACertificatePem")]
        public string IssuingCACertificatePem { get; set; } = string.Empty;
        [JsonPropertyName("RootCertificatePem")]
        public string RootCertificatePem { get; set; } = string.Empty;
        /// <summary>
        /// System.Text.Json uses this parameterless constructor. The four primary strings then stay
        /// empty when the JSON omits them, while the three secondary ones stay null.
        /// </summary>
        [JsonConstructor]
        public ShieldIssueCertificatesResponse() { }
        public ShieldIssueCertificatesResponse(string certificatePem, string keySlot, string issuingCACertificatePem, string rootCertificatePem)
        {
            CertificatePem = certificatePem;
            KeySlot = keySlot;
            IssuingCACertificatePem = issuingCACertificatePem;
            RootCertificatePem = rootCertificatePem;
        }
        /// <summary>
        /// Chains to the four-argument constructor first, so the primary fields are set before the
        /// secondary ones are added. The other constructors leave the secondary fields null.
        /// </summary>
        public ShieldIssueCertificatesResponse(string certificatePem,
            string keySlot,
            string issuingCACertificatePem,
            string rootCertificatePem,
            string secondaryCertificatePem,
            string secondaryKeySlot,
            string secondaryPrivateKeyPem) :
            this(certificatePem, keySlot, issuingCACertificatePem, rootCertificatePem)
        {
            SecondaryCertificatePem = secondaryCertificatePem;
            SecondaryKeySlot = secondaryKeySlot;
            SecondaryPrivateKeyPem = secondaryPrivateKeyPem;
        }
        /// <summary>
        /// Nullable, unlike the primary fields: it stays null unless the seven-argument constructor
        /// or the JSON sets it.
        /// </summary>
        [JsonPropertyName("SecondaryCertificatePem")]
        public string? SecondaryCertificatePem { get; set; }
        [JsonPropertyName("SecondaryKeySlot")]
        public string? SecondaryKeySlot { get; set; }
        [JsonPropertyName("SecondaryPrivateKeyPem")]
        public string? SecondaryPrivateKeyPem { get; set; }
    }
}
