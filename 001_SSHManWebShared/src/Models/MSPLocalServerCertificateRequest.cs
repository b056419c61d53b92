using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Shared payload POSTed to EZCAService BuildLocalServerCertificate from the
/// SSHMan MSP Settings page. Must stay in lockstep with the ServerCertificate*
/// class in EZCAService for JSON binding to succeed.
/// </summary>
public class MSPLocalServerCertificateRequest {
    /// <summary>
    /// The issuing CA id inside the vendor's offboarded subscription.
    /// </summary>
    [JsonPropertyName("CaID")]
    public string CaID { get; set; } = string.Empty;

    /// <summary>
    /// The RADIUS-enabled certificate template.
    /// </summary>
    [JsonPropertyName("TemplateID")]
    public string TemplateID { get; set; } = string.Empty;

    /// <summary>
    /// Every string field defaults to empty rather than null, so a request built with the
    /// two-argument constructor still serializes each key.
    /// </summary>
    [JsonPropertyName("LocalServerID")]
    public string LocalServerID { get; set; } = string.Empty;

    [JsonPropertyName("RadiusSubscriptionID")]
    public string RadiusSubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("CSR")]
    public string CSR { get; set; } = string.Empty;

    /// <summary>
    /// Zero when never set; the two-argument constructor leaves it at zero.
    /// </summary>
    [JsonPropertyName("ValidityInDays")]
    public int ValidityInDays { get; set; }

    /// <summary>
    /// Caller IP, propagated onto the issue submission so AuthServerIssueSubmission.IPOrigin
    /// always reflects the human who asked for the cert and never the SSHManWeb server address.
    /// </summary>
    [JsonPropertyName("RequesterIP")]
    public string RequesterIP { get; set; } = string.Empty;

    /// <summary>
    /// The parameterless constructor is the one the deserializer uses, so properties bind through
    /// their setters.
    /// </summary>
    [JsonConstructor]
    public MSPLocalServerCertificateRequest() { }

    /// <summary>
    /// Sets only the CA and template; server, subscription, CSR, validity and requester IP stay
    /// empty or zero.
    /// </summary>
    public MSPLocalServerCertificateRequest(string caID, string templateID) {
        CaID = caID;
        TemplateID = templateID;
    }

    public MSPLocalServerCertificateRequest(string caID, string templateID, string localServerID, string radiusSubscriptionID, string csr, int validityInDays, string requesterIP) {
        CaID = caID;
        TemplateID = templateID;
        LocalServerID = localServerID;
        RadiusSubscriptionID = radiusSubscriptionID;
        CSR = csr;
        ValidityInDays = validityInDays;
        RequesterIP = requesterIP;
    }
}
