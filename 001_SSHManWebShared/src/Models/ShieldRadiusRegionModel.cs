/*
 * Pairs one location name with its IP address strings for JSON. The constructor keeps the given
 * list by reference, and the default list is empty.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldRadiusRegionModel
    {
        [JsonPropertyName("Location")]
        public string Location { get; set; } = string.Empty;
        [JsonPropertyName("IPAddresses")]
        public List<string> IPAddresses { get; set; } = new();
        [JsonConstructor]
        public ShieldRadiusRegionModel() { }
        public ShieldRadiusRegionModel(string location, List<string> ipAddresses)
        {
            Location = location;
            IPAddresses = ipAddresses;
        }
    }
}
