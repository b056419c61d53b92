using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// SIEM event for an action on a Wi-Fi profile, with the acting user.
    /// </summary>
    public class SIEMWifiProfileEventModel
    {
        /// <summary>
        /// The property is named Profile but serializes under the name WifiProfile.
        /// </summary>
        [JsonPropertyName("WifiProfile")]
        public WifiProfile? Profile { get; set; }

        [JsonPropertyName("User")]
        public UserInfoFromClaimsModel? User { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        public SIEMWifiProfileEventModel() { }

        public SIEMWifiProfileEventModel(WifiProfile profile, UserInfoFromClaimsModel user, string action)
        {
            Profile = profile;
            User = user;
            Action = action;
        }
    }
}
