using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Shared envelope for EZCAService MSP endpoints that are NOT shaped by NetMan's
/// AuthServerIssueSubmission. The Payload is the resource-shaped object specific
/// to each endpoint (template list, WiFi policy, radius agent template list, ...),
/// and the RequesterIP is always required to attribute the action to the originating
/// caller instead of the SSHManWeb server address.
/// </summary>
public class MSPRequesterIPRequest<T> {
    /// <summary>
    /// Payload and RequesterIP have no defaults, so both are default or null after this constructor
    /// until bound.
    /// </summary>
    [JsonConstructor]
    public MSPRequesterIPRequest() { }
    /// <summary>
    /// requesterIP is taken as given; nothing here checks it for null or empty.
    /// </summary>
    public MSPRequesterIPRequest(T payload, string requesterIP) {
        Payload = payload;
        RequesterIP = requesterIP;
    }

    [JsonPropertyName("Payload")]
    public T Payload { get; set; }

    [JsonPropertyName("RequesterIP")]
    public string RequesterIP { get; set; }
}
