/*
 * Names the source and destination subscription IDs of a transfer. Both stay null when built with
 * the parameterless constructor and are serialized under their property names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SubscriptionTransferRequest
{
    public SubscriptionTransferRequest() { }

    public SubscriptionTransferRequest(string sourceSubscriptionId, string destinationSubscriptionId)
    {
        SourceSubscriptionId = sourceSubscriptionId;
        DestinationSubscriptionId = destinationSubscriptionId;
    }

    [JsonPropertyName("SourceSubscriptionId")]
    public string SourceSubscriptionId { get; set; }

    [JsonPropertyName("DestinationSubscriptionId")]
    public string DestinationSubscriptionId { get; set; }
}
