/*
 * Request body a client sends to turn unblock authorization on or off for one token in a
 * subscription, optionally with the requester's PIN.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Client-to-server request body for the set-unblock-authorization endpoint.
/// Carries the subscription ID, the token serial number, and the desired
/// authorization toggle.
/// </summary>
public class ShieldSetUnblockAuthorizationRequest
{
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("Authorized")]
    public bool Authorized { get; set; }

    /// <summary>
    /// Stays null unless the four-argument constructor or the JSON sets it, so the three-argument
    /// form sends no PIN value.
    /// </summary>
    [JsonPropertyName("RequesterPin")]
    public string? RequesterPin { get; set; }

    [JsonConstructor]
    public ShieldSetUnblockAuthorizationRequest() { }

    public ShieldSetUnblockAuthorizationRequest(string subscriptionID, string serialNumber, bool authorized)
    {
        SubscriptionID      = subscriptionID;
        SerialNumber        = serialNumber;
        Authorized          = authorized;
    }

    /// <summary>
    /// Chains to the three-argument constructor, then adds the PIN.
    /// </summary>
    public ShieldSetUnblockAuthorizationRequest(string subscriptionID, string serialNumber, bool authorized, string requesterPin)
        : this(subscriptionID, serialNumber, authorized)
    {
        RequesterPin        = requesterPin;
    }
}
