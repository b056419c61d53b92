using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Shared payload POSTed to EZCAService CreateWirelessAuthenticationProfile from the
/// SSHMan MSP Settings wizard. The Profile object is the same shape that
/// Operator.SaveWifiPolicy accepts.
/// Must stay in lockstep with the EZCAService copy.
/// </summary>
public class MSPWifiProfileCreateRequest {
    /// <summary>
    /// Profile and EZCATarget have no defaults and stay null until bound.
    /// </summary>
    [JsonConstructor]
    public MSPWifiProfileCreateRequest() { }
    public MSPWifiProfileCreateRequest(WifiProfile profile, MSPManagedSubscription ezcaTarget) {
        Profile = profile;
        EZCATarget = ezcaTarget;
    }

    [JsonPropertyName("Profile")]
    public WifiProfile Profile { get; set; }

    [JsonPropertyName("EZCATarget")]
    public MSPManagedSubscription EZCATarget { get; set; }
}
