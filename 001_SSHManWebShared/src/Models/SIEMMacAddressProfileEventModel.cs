/*
 * Wraps a MAC address profile change together with the acting user and an action label for event
 * logging; the constructor only stores its three arguments.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SIEMMacAddressProfileEventModel
    {
        /// <summary>
        /// This is serialized under the key MacAddressProfile, not under the property name Profile.
        /// </summary>
        [JsonPropertyName("MacAddressProfile")]
        public MacAddressProfile? Profile { get; set; }

        [JsonPropertyName("User")]
        public UserInfoFromClaimsModel? User { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        public SIEMMacAddressProfileEventModel() { }

        public SIEMMacAddressProfileEventModel(MacAddressProfile profile, UserInfoFromClaimsModel user, string action)
        {
            Profile = profile;
            User = user;
            Action = action;
        }
    }
}
