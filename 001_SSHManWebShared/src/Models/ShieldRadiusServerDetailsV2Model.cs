/*
 * Describes RADIUS details as a list of regions, each with its own addresses, plus the RadSec CA
 * certificate and its expiry. It converts to and from ShieldRadiusServerDetailsModel.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldRadiusServerDetailsV2Model
    {
        [JsonPropertyName("Regions")]
        public List<ShieldRadiusRegionModel> Regions { get; set; } = new();
        [JsonPropertyName("RadSecCACertificatePEM")]
        public string RadSecCACertificatePEM { get; set; } = string.Empty;
        [JsonPropertyName("RadSecCACertificateExpiration")]
        public DateTimeOffset? RadSecCACertificateExpiration { get; set; }
        [JsonConstructor]
        public ShieldRadiusServerDetailsV2Model() { }
        public ShieldRadiusServerDetailsV2Model(List<ShieldRadiusRegionModel> regions, string radSecCACertificatePEM, DateTimeOffset? radSecCACertificateExpiration)
        {
            Regions = regions;
            RadSecCACertificatePEM = radSecCACertificatePEM;
            RadSecCACertificateExpiration = radSecCACertificateExpiration;
        }
        /// <summary>
        /// Wraps a V1 model as a single region. When the V1 model has no addresses, Regions stays
        /// the empty default and its Location is dropped. Round trip: V2 regions A [1,2] and B
        /// [2,3] become V1 A [1,2,3], which comes back as the single region A [1,2,3].
        /// </summary>
        public ShieldRadiusServerDetailsV2Model(ShieldRadiusServerDetailsModel serverDetails)
        {
            if (serverDetails.IPAddresses.Count > 0)
            {
                // The new region reuses serverDetails.IPAddresses by reference instead of copying
                // it.
                Regions = new List<ShieldRadiusRegionModel>
                {
                    new ShieldRadiusRegionModel(serverDetails.Location, serverDetails.IPAddresses)
                };
            }
            RadSecCACertificatePEM = serverDetails.RadSecCACertificatePEM;
            RadSecCACertificateExpiration = serverDetails.RadSecCACertificateExpiration;
        }
    }
}
