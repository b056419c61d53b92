/*
 * Extends the simple CSR request with the template and user identity fields needed for a smart
 * card certificate.
 */
using System.Text.Json.Serialization;


namespace SSHManWeb.Shared.Models;

public class ShieldSmartCardCertificateRequestModel : ShieldSimpleCertificateRequestModel
{
    public ShieldSmartCardCertificateRequestModel() { }

    /// <summary>
    /// templateID sits between caID and csr in this signature but is not passed to the base, which
    /// receives only the four shared values, so ValidityInDays and IsAdministratorIssued keep their
    /// defaults.
    /// </summary>
    public ShieldSmartCardCertificateRequestModel(
        string tenantID,
        string subscriptionID,
        string caID,
        string templateID,
        string csr,
        string userPrincipalName,
        string userSID,
        string subjectName
    ) : base(tenantID, subscriptionID, caID, csr)
    {
        TemplateID              = templateID;
        UserPrincipalName       = userPrincipalName;
        UserSID                 = userSID;
        SubjectName             = subjectName;
    }

    [JsonPropertyName("TemplateID")]
    public string TemplateID { get; set; } = string.Empty;

    [JsonPropertyName("UserPrincipalName")]
    public string UserPrincipalName { get; set; } = string.Empty;

    [JsonPropertyName("UserSID")]
    public string UserSID { get; set; } = string.Empty;

    [JsonPropertyName("SubjectName")]
    public string SubjectName { get; set; } = string.Empty;
}
