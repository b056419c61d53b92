using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Payload POSTed to EZCAService SetupEZCAConnectionForWifiProfile from the SSHMan
/// MSP Settings wizard. Must stay in lockstep with the EZCAService copy.
/// </summary>
public class MSPWifiEZCAConnectionRequest {
    /// <summary>
    /// The ABAC ProfileID of the WirelessAuthenticationProfile created by the
    /// preceding MSP CreateWirelessAuthenticationProfile call.
    /// </summary>
    [JsonPropertyName("ProfileID")]
    public string ProfileID { get; set; } = string.Empty;

    /// <summary>
    /// Used for binding; EZCATarget has no default and stays null until set.
    /// </summary>
    [JsonConstructor]
    public MSPWifiEZCAConnectionRequest() { }

    /// <summary>
    /// profileID should come from the profile created by the preceding create call.
    /// </summary>
    public MSPWifiEZCAConnectionRequest(string profileID, MSPManagedSubscription ezcaTarget) {
        ProfileID = profileID;
        EZCATarget = ezcaTarget;
    }

    [JsonPropertyName("EZCATarget")]
    public MSPManagedSubscription EZCATarget { get; set; }
}
