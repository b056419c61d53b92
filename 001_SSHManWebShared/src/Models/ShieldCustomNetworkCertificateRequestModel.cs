/*
 * Carries a PEM certificate request as a JSON payload, together with a subscription, tags, domain
 * controller identifiers, extended key usages, a subject name, subject alternative names and a
 * validity period. It stands alone rather than extending the simple request, so it has no tenant
 * or CA properties.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldCustomNetworkCertificateRequestModel
{
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("CertificateRequestPEM")]
    public string CertificateRequestPEM { get; set; } = string.Empty;

    [JsonPropertyName("CertificateTags")]
    public string CertificateTags { get; set; } = string.Empty;

    [JsonPropertyName("DomainControllerGUID")]
    public string DomainControllerGUID { get; set; } = string.Empty;

    [JsonPropertyName("DomainControllerSID")]
    public string DomainControllerSID { get; set; } = string.Empty;

    [JsonPropertyName("EKUs")]
    public List<string> EKUs { get; set; } = new();

    [JsonPropertyName("SubjectName")]
    public string SubjectName { get; set; } = string.Empty;

    [JsonPropertyName("SubjectAltNames")]
    public List<X509SubjectAlternativeName> SubjectAltNames { get; set; } = new();

    /// <summary>
    /// Marked for System.Text.Json, so deserialization uses this constructor and then fills
    /// properties through their setters; keys missing from the JSON leave the defaults in place.
    /// </summary>
    [JsonConstructor]
    public ShieldCustomNetworkCertificateRequestModel() { }

    public ShieldCustomNetworkCertificateRequestModel(string subscriptionID, string certificateRequestPEM, string certificateTags, string domainControllerGUID, string domainControllerSID, int validityInDays, List<string>? ekus = null, string? subjectName = null, List<X509SubjectAlternativeName>? subjectAltNames = null)
    {
        SubscriptionID = subscriptionID;
        CertificateRequestPEM = certificateRequestPEM;
        CertificateTags = certificateTags;
        DomainControllerGUID = domainControllerGUID;
        DomainControllerSID = domainControllerSID;
        ValidityInDays = validityInDays;
        // Null optional arguments fall back to empty values, keeping EKUs, SubjectName and
        // SubjectAltNames non-null.
        EKUs = ekus ?? new List<string>();
        SubjectName = subjectName ?? string.Empty;
        SubjectAltNames = subjectAltNames ?? new List<X509SubjectAlternativeName>();
    }

    /// <summary>
    /// Has no initializer, so an omitted value reads as zero days.
    /// </summary>
    [JsonPropertyName("ValidityInDays")]
    public int ValidityInDays { get; set; }
}
