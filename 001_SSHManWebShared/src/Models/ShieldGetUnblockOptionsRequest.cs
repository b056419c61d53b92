/*
 * Request body for unblock options that names a user and a security token serial number, with an
 * authentication type, an identity token and the requester's PIN.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldGetUnblockOptionsRequest
{
    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("AuthenticationType")]
    public IdentityAuthenticationType AuthenticationType { get; set; }

    [JsonPropertyName("IDToken")]
    public string IDToken { get; set; } = string.Empty;

    [JsonPropertyName("RequesterPin")]
    public string RequesterPin { get; set; } = string.Empty;

    [JsonConstructor]
    public ShieldGetUnblockOptionsRequest() { }

    /// <summary>
    /// Sets only the user, the serial number and the authentication type, which is MFA by default;
    /// IDToken and RequesterPin stay empty until assigned.
    /// </summary>
    public ShieldGetUnblockOptionsRequest(string userName, string serialNumber, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA)
    {
        UserName = userName;
        SerialNumber = serialNumber;
        AuthenticationType = authenticationType;
    }
}
