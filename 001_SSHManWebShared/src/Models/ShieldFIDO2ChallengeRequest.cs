/*
 * Request body asking for a FIDO2 challenge for a user and a security token serial number, with a
 * reason, an identity token and the authentication type.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldFIDO2ChallengeRequest
{
    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;
    [JsonPropertyName("Reason")]
    public string Reason { get; set; } = string.Empty;
    [JsonPropertyName("IDToken")]
    public string IDToken { get; set; } = string.Empty;

    [JsonConstructor]
    public ShieldFIDO2ChallengeRequest() { }

    /// <summary>
    /// AuthenticationType defaults to MFA when omitted, and IDToken is not set here, so it stays
    /// empty unless assigned later.
    /// </summary>
    public ShieldFIDO2ChallengeRequest(string userName, string serialNumber, string reason, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA)
    {
        UserName = userName;
        SerialNumber = serialNumber;
        Reason = reason;
        AuthenticationType = authenticationType;
    }

    [JsonPropertyName("AuthenticationType")]
    public IdentityAuthenticationType AuthenticationType { get; set; }
}
