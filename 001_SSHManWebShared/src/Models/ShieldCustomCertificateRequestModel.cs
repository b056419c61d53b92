/*
 * Extends the simple certificate request with tags, domain controller identifiers, extended key
 * usages, a subject name and subject alternative names, each serialized under its own JSON
 * property name. Callers can build it property by property, promote an existing simple request, or
 * pass every value to the full constructor.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldCustomCertificateRequestModel : ShieldSimpleCertificateRequestModel
{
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

    public ShieldCustomCertificateRequestModel() { }

    /// <summary>
    /// Copies only the five base values, so the added properties keep their defaults of empty
    /// strings and empty lists; callers must set them afterwards if they need them.
    /// </summary>
    public ShieldCustomCertificateRequestModel(ShieldSimpleCertificateRequestModel simpleRequest)
        : base(simpleRequest.TenantID, simpleRequest.SubscriptionID, simpleRequest.CAID, simpleRequest.CSR, simpleRequest.ValidityInDays)
    {
    }

    public ShieldCustomCertificateRequestModel(
        string tenantID,
        string subscriptionID,
        string caID,
        string csr,
        int validityInDays,
        string certificateTags,
        string domainControllerGUID,
        string domainControllerSID,
        List<string>? ekus = null,
        string? subjectName = null,
        List<X509SubjectAlternativeName>? subjectAltNames = null)
        : base(tenantID, subscriptionID, caID, csr, validityInDays)
    {
        CertificateTags = certificateTags;
        DomainControllerGUID = domainControllerGUID;
        DomainControllerSID = domainControllerSID;
        // Null optional arguments become an empty list or an empty string, so EKUs, SubjectName
        // and SubjectAltNames are never null after this constructor.
        EKUs = ekus ?? new List<string>();
        SubjectName = subjectName ?? string.Empty;
        SubjectAltNames = subjectAltNames ?? new List<X509SubjectAlternativeName>();
    }
}
