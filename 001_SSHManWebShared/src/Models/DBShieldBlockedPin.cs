/*
 * Represents one PIN value blocked for a tenant and subscription, built either empty for
 * deserialization or from the three values exactly as given.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldBlockedPin
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("Pin")]
        public string Pin { get; set; }

        /// <summary>
        /// Leaves all three strings null.
        /// </summary>
        public DBShieldBlockedPin()
        {
        }

        public DBShieldBlockedPin(string tenantID, string subscriptionID, string pin)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            Pin = pin;
        }
    }
}
