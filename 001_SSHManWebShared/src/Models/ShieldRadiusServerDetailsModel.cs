/*
 * Flattens RADIUS server details into a single location and one address list, built either
 * directly or from the multi-region V2 model. The RadSec CA certificate and its expiry travel
 * alongside.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldRadiusServerDetailsModel
    {
        [JsonPropertyName("Location")]
        public string Location { get; set; } = string.Empty;
        [JsonPropertyName("IPAddresses")]
        public List<string> IPAddresses { get; set; } = new();
        [JsonPropertyName("RadSecCACertificatePEM")]
        public string RadSecCACertificatePEM { get; set; } = string.Empty;
        [JsonPropertyName("RadSecCACertificateExpiration")]
        public DateTimeOffset? RadSecCACertificateExpiration { get; set; }
        [JsonConstructor]
        public ShieldRadiusServerDetailsModel() { }
        public ShieldRadiusServerDetailsModel(string location, List<string> ipAddresses, string radSecCACertificatePEM, DateTimeOffset? radSecCACertificateExpiration)
        {
            Location = location;
            IPAddresses = ipAddresses;
            RadSecCACertificatePEM = radSecCACertificatePEM;
            RadSecCACertificateExpiration = radSecCACertificateExpiration;
        }
        /// <summary>
        /// Converts from V2. It takes the first region's Location, or an empty string when there
        /// are no regions, and merges the addresses of all regions in order without duplicates. For
        /// example, regions A [1,2] and B [2,3] give Location A and addresses [1,2,3].
        /// </summary>
        public ShieldRadiusServerDetailsModel(ShieldRadiusServerDetailsV2Model serverDetails)
        {
            Location = serverDetails.Regions.Count > 0 ? serverDetails.Regions[0].Location : string.Empty;
            IPAddresses = new List<string>();
            foreach (ShieldRadiusRegionModel region in serverDetails.Regions)
            {
                foreach (string address in region.IPAddresses)
                {
                    // Contains compares with ordinal string equality, so only exactly equal text
                    // counts as a duplicate. Each check scans the whole list, so the cost grows
                    // with the square of the address count.
                    if (!IPAddresses.Contains(address))
                    {
                        IPAddresses.Add(address);
                    }
                }
            }
            RadSecCACertificatePEM = serverDetails.RadSecCACertificatePEM;
            RadSecCACertificateExpiration = serverDetails.RadSecCACertificateExpiration;
        }
    }
}
