/*
 * Holds one WiFi network profile record as a plain data object that System.Text.Json reads and
 * writes under fixed key names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Intune WiFi network profile.
    /// </summary>
    public class DBShieldIntuneNetworkProfile
    {
        /// <summary>
        /// The explicit names keep these exact JSON keys even when the serializer applies a naming
        /// policy such as camel case.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string? TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string? ProfileID { get; set; }

        [JsonPropertyName("SSID")]
        public string? SSID { get; set; }

        [JsonPropertyName("FriendlyName")]
        public string? FriendlyName { get; set; }

        [JsonPropertyName("WPA")]
        public string? WPA { get; set; }

        /// <summary>
        /// Unlike the string fields, this can't be null, so a missing key deserializes to false.
        /// </summary>
        [JsonPropertyName("DeviceProfile")]
        public bool DeviceProfile { get; set; }

        [JsonPropertyName("Synced")]
        public bool Synced { get; set; }

        [JsonPropertyName("SCEPCertProfileName")]
        public string? SCEPCertProfileName { get; set; }
    }
}
