/*
 * Response describing a user's identity status: whether identities are enabled, the verified
 * session, and the user's identities, security tokens, pending token requests and allowed country
 * codes. Each non-JSON constructor sets IdentityEnabled itself, false for the short form and true
 * for the full form, so callers pick the flag by picking the constructor.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;
public class ShieldIdentitiesResponse
{
    [JsonPropertyName("IdentityEnabled")]
    public bool IdentityEnabled { get; set; }

    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("VerifiedSession")]
    public IdentityVerifiedSessionModel? VerifiedSession { get; set; }

    [JsonPropertyName("Identities")]
    public List<ShieldIdentity> Identities { get; set; } = new();

    [JsonPropertyName("SecurityTokens")]
    public List<ShieldIdentitySecurityToken> SecurityTokens { get; set; } = new();

    [JsonPropertyName("SecurityTokenRequests")]
    public List<ShieldIdentitySecurityTokenRequest> SecurityTokenRequests { get; set; } = new();

    [JsonPropertyName("AllowedCountryCodes")]
    public List<string> AllowedCountryCodes { get; set; } = new();
    [JsonConstructor]
    public ShieldIdentitiesResponse() { }

    /// <summary>
    /// In this disabled form every list keeps its empty default, and the session may be null.
    /// </summary>
    public ShieldIdentitiesResponse(string userName, IdentityVerifiedSessionModel? verifiedSession)
    {
        IdentityEnabled = false;
        UserName = userName;
        VerifiedSession = verifiedSession;
    }
    public ShieldIdentitiesResponse(string userName, IdentityVerifiedSessionModel verifiedSession, List<ShieldIdentity> identities, List<ShieldIdentitySecurityToken> securityTokens, List<ShieldIdentitySecurityTokenRequest> securityTokenRequests, List<string> allowedCountryCodes)
    {
        // Every list must be non-null, so an enabled response never carries a null collection; the
        // user name and session are not checked.
        ArgumentNullException.ThrowIfNull(identities);
        ArgumentNullException.ThrowIfNull(securityTokens);
        ArgumentNullException.ThrowIfNull(securityTokenRequests);
        ArgumentNullException.ThrowIfNull(allowedCountryCodes);
        IdentityEnabled = true;
        UserName = userName;
        VerifiedSession = verifiedSession;
        Identities = identities;
        SecurityTokens = securityTokens;
        SecurityTokenRequests = securityTokenRequests;
        AllowedCountryCodes = allowedCountryCodes;
    }

}
