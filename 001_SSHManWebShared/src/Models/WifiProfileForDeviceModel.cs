/*
 * Links one device ID to one WiFi profile ID, serialized under the same JSON names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class WifiProfileForDeviceModel
    {
        /// <summary>
        /// Leaves both IDs null until they are set.
        /// </summary>
        public WifiProfileForDeviceModel()
        {
        }

        public WifiProfileForDeviceModel(string deviceID, string profileID)
        {
            DeviceID = deviceID;
            ProfileID = profileID;
        }

        [JsonPropertyName("DeviceID")]
        public string DeviceID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; }
    }
}
