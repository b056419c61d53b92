/*
 * Request body for asking a certificate authority to sign a CSR for a tenant and subscription,
 * with an optional validity period or an administrator flag.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSimpleCertificateRequestModel
{
    /// <summary>
    /// Unlike the other models it has no JsonConstructor attribute, and because the four string
    /// properties have no initializer they start null here.
    /// </summary>
    public ShieldSimpleCertificateRequestModel() { }

    public ShieldSimpleCertificateRequestModel(
        string tenantID,
        string subscriptionID,
        string caID,
        string csr
    )
    {
        TenantID            = tenantID;
        SubscriptionID      = subscriptionID;
        CAID                = caID;
        CSR                 = csr;
    }

    /// <summary>
    /// Sets a validity period and leaves IsAdministratorIssued false. No constructor sets both
    /// extras, so a caller that needs both must set the property afterwards.
    /// </summary>
    public ShieldSimpleCertificateRequestModel(
        string tenantID,
        string subscriptionID,
        string caID,
        string csr,
        int validityInDays
    ) : this(tenantID, subscriptionID, caID, csr)
    {
        ValidityInDays      = validityInDays;
    }

    /// <summary>
    /// Takes the same four fields plus the administrator flag, and ValidityInDays stays at its
    /// default of 0.
    /// </summary>
    public ShieldSimpleCertificateRequestModel(
        string tenantID,
        string subscriptionID,
        string caID,
        string csr,
        bool isAdministratorIssued
    ) : this(tenantID, subscriptionID, caID, csr)
    {
        IsAdministratorIssued   = isAdministratorIssued;
    }

    /// <summary>
    /// Null when omitted from JSON or built with the parameterless constructor, unlike the
    /// empty-string defaults used elsewhere.
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; }

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; }

    /// <summary>
    /// The certificate authority ID
    /// </summary>
    [JsonPropertyName("CAID")]
    public string CAID { get; set; }

    /// <summary>
    /// The certificate signing request data
    /// </summary>
    [JsonPropertyName("CSR")]
    public string CSR { get; set; }

    /// <summary>
    /// The number of days for certificate validity
    /// </summary>
    [JsonPropertyName("ValidityInDays")]
    public int ValidityInDays { get; set; } = 0;

    /// <summary>
    /// Flag indicating if this is an administrator-issued certificate
    /// </summary>
    [JsonPropertyName("IsAdministratorIssued")]
    public bool IsAdministratorIssued { get; set; } = false;
}
