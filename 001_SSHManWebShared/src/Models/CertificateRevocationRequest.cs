/*
 * Identifies a certificate by CA id and thumbprint for revocation. System.Text.Json builds it
 * through the parameterless JsonConstructor and then fills the setters.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class CertificateRevocationRequest {
    [JsonConstructor]
    public CertificateRevocationRequest() { }
    public CertificateRevocationRequest(string caID, string thumbprint) {

        CAID = caID;
        Thumbprint = thumbprint;
    }
    [JsonPropertyName("CAID")]
    public string CAID { get; set; }
    [JsonPropertyName("Thumbprint")]
    public string Thumbprint { get; set; }
}
