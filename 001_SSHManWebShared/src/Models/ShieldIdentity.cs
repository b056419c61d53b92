/*
 * Describes one account a user can enroll with. It holds the user and domain names, whether it is
 * an alternative account, whether smart card and FIDO2 are enabled, the token assignment and
 * bring-your-own-key rules, the offered security token types, and the serial numbers of the tokens
 * linked to it.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldIdentity
{
    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("DomainName")]
    public string DomainName { get; set; } = string.Empty;

    [JsonPropertyName("IsAlternativeAccount")]
    public bool IsAlternativeAccount { get; set; }

    [JsonPropertyName("SmartCardEnabled")]
    public bool SmartCardEnabled { get; set; }

    [JsonPropertyName("Fido2Enabled")]
    public bool Fido2Enabled { get; set; }

    [JsonPropertyName("KeyMustBeAssignedToUser")]
    public bool KeyMustBeAssignedToUser { get; set; }

    [JsonPropertyName("AllowUsersToBYOK")]
    public bool AllowUsersToBYOK { get; set; }

    [JsonPropertyName("AvailableSecurityTokenTypes")]
    public List<string> AvailableSecurityTokenTypes { get; set; } = new();
    [JsonPropertyName("SecurityTokenSerialNumbers")]
    public List<string> SecurityTokenSerialNumbers { get; set; } = new();

    [JsonConstructor]
    public ShieldIdentity() { }

    /// <summary>
    /// The token rules and offered types come from the parent record rather than from direct
    /// arguments. offerHidCrescendo is only forwarded to the parent's GetOfferedSecurityTokenTypes,
    /// whose result becomes AvailableSecurityTokenTypes.
    /// </summary>
    public ShieldIdentity(string userName, string domainName, bool isAlternativeAccount, bool smartCardEnabled, bool fido2Enabled, DBShieldIdentitySubParent identityParent, bool offerHidCrescendo, List<string> securityTokenSerialNumbers)
    {
        // Both checks run before any assignment, so a null parent or a null serial list throws
        // before any property is set.
        ArgumentNullException.ThrowIfNull(identityParent);
        ArgumentNullException.ThrowIfNull(securityTokenSerialNumbers);
        UserName = userName;
        DomainName = domainName;
        IsAlternativeAccount = isAlternativeAccount;
        SmartCardEnabled = smartCardEnabled;
        Fido2Enabled = fido2Enabled;
        KeyMustBeAssignedToUser = identityParent.KeyMustBeAssignedToUser;
        AllowUsersToBYOK = identityParent.AllowUsersToBYOK;
        AvailableSecurityTokenTypes = identityParent.GetOfferedSecurityTokenTypes(offerHidCrescendo);
        SecurityTokenSerialNumbers = securityTokenSerialNumbers;
    }
}
