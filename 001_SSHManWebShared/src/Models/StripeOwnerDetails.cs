/*
 * Pairs a subscription ID with a user ID. Both stay null when the parameterless constructor is
 * used.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class StripeOwnerDetails
{
    public StripeOwnerDetails() { }

    public StripeOwnerDetails(string subscriptionID, string userID)
    {
       SubscriptionID = subscriptionID;
       UserID = userID;
    }

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; }

    [JsonPropertyName("UserID")]
    public string UserID { get; set; }
}
