using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// 'ShieldGetCACertificateLogs' - provides a series of events maintained by EZCA/MsPKI
/// <para>
/// For EZCA CAs, this is one of the few ways to see who actually issued and revoked certs.
/// In the case of MsPKI, this is the only way to see which certs a VPN has subscribed to, when they were issued, when they will expire, and who issued it.
/// </para>
/// <para>
/// This point should not need to be called on a time series swing, clients should only need to pull the log data when admins need it.
/// The logs are query as a simple key value search, no complex conditions.
/// 'Action' is the only regularly updated/maintained field.
/// For instances where a certificate has expired, the log will have an 'Action' of 'Unsubscribed' (MsPKI only).
/// EZCA will only provide premium users logs about their CAs, MsPKI is free with a subscription, so all users can see their logs
/// </para>
/// </summary>
public class ShieldCACertificateLogsRequestModel
{
    /// <summary>
    /// MsPKI returns a Thumbprint as the CAID. EZCA returns the CAID as the EZCA CAID GUID. This is the EZCA 'RadiusAuthCA' DB Record from the `Radius` or `VPN` SSOP in Shield.
    /// </summary>
    [JsonPropertyName("CAID")]
    public string CAID { get; set; } = string.Empty;

    /// <summary>
    /// Only one key is used, "EventType"
    /// <para>
    /// if QueryString is left null then the request will return all logs up until the max-results limit for the query.
    /// </para>
    /// </summary>
    [JsonPropertyName("AuditRequest")]
    public AuditRequestModel AuditRequest { get; set; } = new AuditRequestModel();

    [JsonConstructor]
    public ShieldCACertificateLogsRequestModel() { }
    
    /// <summary>
    /// The supplied AuditRequest replaces the default instance, and a null value is stored as null.
    /// </summary>
    public ShieldCACertificateLogsRequestModel(string caID, AuditRequestModel auditRequest)
    {
        CAID = caID;
        AuditRequest = auditRequest;
    }
}
