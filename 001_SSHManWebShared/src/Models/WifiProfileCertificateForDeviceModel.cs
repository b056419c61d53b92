/*
 * Records which certificate a device holds for one WiFi profile, identified by thumbprint and
 * expiry, with JSON names equal to the property names.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class WifiProfileCertificateForDeviceModel
    {
        /// <summary>
        /// Leaves the three strings null and ExpiryDate at default(DateTimeOffset), its minimum
        /// value, until the properties are set.
        /// </summary>
        public WifiProfileCertificateForDeviceModel()
        {
        }

        public WifiProfileCertificateForDeviceModel(string deviceID, string profileID, string thumbprint, DateTimeOffset expirationDate)
        {
            DeviceID = deviceID;
            ProfileID = profileID;
            Thumbprint = thumbprint;
            ExpiryDate = expirationDate;
        }

        [JsonPropertyName("DeviceID")]
        public string DeviceID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; }

        [JsonPropertyName("Thumbprint")]
        public string Thumbprint { get; set; }

        [JsonPropertyName("ExpiryDate")]
        public DateTimeOffset ExpiryDate { get; set; }
    }
}
