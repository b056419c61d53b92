/*
 * Request body asking for one user's security tokens within a subscription; it is built empty for
 * deserialization or from both values.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldGetUserSecurityTokensRequest
{
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonConstructor]
    public ShieldGetUserSecurityTokensRequest() { }

    public ShieldGetUserSecurityTokensRequest(string subscriptionID, string userName)
    {
        SubscriptionID = subscriptionID;
        UserName = userName;
    }
}
