/*
 * Request body for looking up a user's identities by authentication type, with an optional user
 * name and identity token.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldGetIdentitiesRequest
{
    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("AuthenticationType")]
    public IdentityAuthenticationType AuthenticationType { get; set; }

    [JsonPropertyName("IDToken")]
    public string IDToken { get; set; } = string.Empty;

    [JsonConstructor]
    public ShieldGetIdentitiesRequest() { }

    /// <summary>
    /// The user name and token default to empty strings, so callers can pass only the
    /// authentication type.
    /// </summary>
    public ShieldGetIdentitiesRequest(IdentityAuthenticationType authenticationType, string userName = "", string idToken = "")
    {
        AuthenticationType = authenticationType;
        UserName = userName;
        IDToken = idToken;
    }
}
