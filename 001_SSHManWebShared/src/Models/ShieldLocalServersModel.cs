/*
 * Groups a subscription's local servers with its RADIUS locations and a maximum certificate
 * lifetime for JSON transfer. Both lists start empty rather than null, and
 * MaximumCertificateLifetimeInDays defaults to 0 when absent.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldLocalServersModel
    {
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;
        [JsonPropertyName("LocalServers")]
        public List<ShieldLocalServerModel> LocalServers { get; set; } = new();
        [JsonPropertyName("RadiusLocations")]
        public List<string> RadiusLocations { get; set; } = new();
        [JsonPropertyName("MaximumCertificateLifetimeInDays")]
        public int MaximumCertificateLifetimeInDays { get; set; } = 0;
        [JsonConstructor]
        public ShieldLocalServersModel() { }
        /// <summary>
        /// Stores the given lists by reference, not as copies, so later changes to them show
        /// through this model.
        /// </summary>
        public ShieldLocalServersModel(string subscriptionID, List<ShieldLocalServerModel> localServers, List<string> radiusLocations, int maximumCertificateLifetimeInDays)
        {
            SubscriptionID = subscriptionID;
            LocalServers = localServers;
            RadiusLocations = radiusLocations;
            MaximumCertificateLifetimeInDays = maximumCertificateLifetimeInDays;
        }
    }
}
