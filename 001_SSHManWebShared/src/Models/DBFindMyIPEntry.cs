/*
 * Stores one FindMyIP entry per network policy, with its subscription, tenant, password, optional
 * expiry and server certificate location.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// The stored FindMyIP entry of a network policy.
    /// </summary>
    public class DBFindMyIPEntry
    {
        /// <summary>
        /// Key marks PolicyID as the primary key, so a policy has at most one entry.
        /// </summary>
        [Key]
        [JsonPropertyName("PolicyID")]
        public string PolicyID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("Password")]
        public string Password { get; set; }

        /// <summary>
        /// Nullable, so an entry may carry no expiry at all.
        /// </summary>
        [JsonPropertyName("ExpiryDate")]
        public DateTimeOffset? ExpiryDate { get; set; }

        [JsonPropertyName("ServerCertificateLocation")]
        public string ServerCertificateLocation { get; set; }
    }
}
