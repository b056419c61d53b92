/*
 * Response holding identity audit logs for one category, with a separate list for each kind of
 * log. Each typed constructor first chains to the category constructor, which sets Category, then
 * fills just the list that matches that category. The other lists keep their empty defaults.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldIdentityAuditLogsResponse
{
    [JsonPropertyName("Category")]
    public ShieldIdentityAuditLogCategory Category { get; set; }

    [JsonPropertyName("SecurityTokenLogs")]
    public List<ShieldSecurityTokenAuditLog> SecurityTokenLogs { get; set; } = new();

    [JsonPropertyName("RequestLogs")]
    public List<ShieldSecurityTokenRequestAuditLog> RequestLogs { get; set; } = new();

    [JsonPropertyName("CertificateLogs")]
    public List<ShieldSmartCardCertificateAuditLog> CertificateLogs { get; set; } = new();
    [JsonPropertyName("PasskeyLogs")]
    public List<ShieldPasskeyAuditLog> PasskeyLogs { get; set; } = new();
    [JsonPropertyName("UnblockLogs")]
    public List<ShieldUnblockAuditLog> UnblockLogs { get; set; } = new();
    [JsonPropertyName("ResetLogs")]
    public List<ShieldSecurityTokenResetAuditLog> ResetLogs { get; set; } = new();
    [JsonPropertyName("IDVerificationLogs")]
    public List<ShieldIDVerificationAuditLog> IDVerificationLogs { get; set; } = new();

    [JsonConstructor]
    public ShieldIdentityAuditLogsResponse() { }
    /// <summary>
    /// Sets only the category, so every list stays empty; this builds a response for a category
    /// with no records.
    /// </summary>
    public ShieldIdentityAuditLogsResponse(ShieldIdentityAuditLogCategory category) 
    {
        Category = category;
    }
    /// <summary>
    /// The overload is chosen at compile time by the list's element type. For example, a List of
    /// ShieldPasskeyAuditLog selects the passkey overload and sets Category to Passkeys.
    /// </summary>
    public ShieldIdentityAuditLogsResponse(List<ShieldSecurityTokenAuditLog> securityTokenLogs) : this(ShieldIdentityAuditLogCategory.SecurityTokens)
    {
        // The list is stored as passed, and a null argument is not rejected, so SecurityTokenLogs
        // would become null.
        SecurityTokenLogs = securityTokenLogs;
    }
    public ShieldIdentityAuditLogsResponse(List<ShieldSecurityTokenRequestAuditLog> requestLogs) : this(ShieldIdentityAuditLogCategory.Requests)
    {
        RequestLogs = requestLogs;
    }
    public ShieldIdentityAuditLogsResponse(List<ShieldSmartCardCertificateAuditLog> certificateLogs) : this(ShieldIdentityAuditLogCategory.Certificates)
    {
        CertificateLogs = certificateLogs;
    }
    public ShieldIdentityAuditLogsResponse(List<ShieldPasskeyAuditLog> passkeyLogs) : this(ShieldIdentityAuditLogCategory.Passkeys)
    {
        PasskeyLogs = passkeyLogs;
    }
    public ShieldIdentityAuditLogsResponse(List<ShieldUnblockAuditLog> unblockLogs) : this(ShieldIdentityAuditLogCategory.Unblocks)
    {
        UnblockLogs = unblockLogs;
    }
    public ShieldIdentityAuditLogsResponse(List<ShieldSecurityTokenResetAuditLog> resetLogs) : this(ShieldIdentityAuditLogCategory.Resets)
    {
        ResetLogs = resetLogs;
    }
    public ShieldIdentityAuditLogsResponse(List<ShieldIDVerificationAuditLog> idVerificationLogs) : this(ShieldIdentityAuditLogCategory.IDVerifications)
    {
        IDVerificationLogs = idVerificationLogs;
    }
}
