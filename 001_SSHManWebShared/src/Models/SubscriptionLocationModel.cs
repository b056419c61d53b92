/*
 * Pairs a subscription ID with a location URL. Both default to empty.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SubscriptionLocationModel
{
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("LocationURL")]
    public string LocationURL { get; set; } = string.Empty;

    /// <summary>
    /// Makes deserialization use the empty constructor and fill properties through their setters.
    /// </summary>
    [JsonConstructor]
    public SubscriptionLocationModel() { }

    public SubscriptionLocationModel(string subscriptionID, string locationURL)
    {
        SubscriptionID = subscriptionID;
        LocationURL = locationURL;
    }
}
