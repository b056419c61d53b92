/*
 * Holds a local server's materials as JSON: its ID, a certificate and private key as PEM text, and
 * a setup script. Each field defaults to an empty string, so a property missing from the JSON
 * deserializes as empty rather than null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldLocalServerMaterialsModel
    {
        [JsonPropertyName("LocalServerID")]
        public string LocalServerID { get; set; } = string.Empty;
        [JsonPropertyName("CertificatePEM")]
        public string CertificatePEM { get; set; } = string.Empty;
        [JsonPropertyName("PrivateKeyPEM")]
        public string PrivateKeyPEM { get; set; } = string.Empty;
        [JsonPropertyName("SetupScript")]
        public string SetupScript { get; set; } = string.Empty;
        [JsonConstructor]
        public ShieldLocalServerMaterialsModel() { }
        /// <summary>
        /// Assigns the four values as given, with no null checks.
        /// </summary>
        public ShieldLocalServerMaterialsModel(string localServerID, string certificatePEM, string privateKeyPEM, string setupScript)
        {
            LocalServerID = localServerID;
            CertificatePEM = certificatePEM;
            PrivateKeyPEM = privateKeyPEM;
            SetupScript = setupScript;
        }
    }
}
