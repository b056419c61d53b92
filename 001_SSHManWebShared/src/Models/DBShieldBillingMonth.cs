/*
 * Records the user count billed to one subscription for one month and whether that month was free,
 * keyed by tenant and subscription IDs copied from a deployed subscription.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldBillingMonth
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("BillingMonth")]
        public DateTimeOffset BillingMonth { get; set; }

        /// <summary>
        /// Set to the current UTC time when the object is created; deserialization replaces it with
        /// the stored value when present.
        /// </summary>
        [JsonPropertyName("CreateDate")]
        public DateTimeOffset CreateDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("NumberOfUsers")]
        public int NumberOfUsers { get; set; }

        [JsonPropertyName("FreeMonth")]
        public bool FreeMonth { get; set; }

        public DBShieldBillingMonth()
        {
        }

        /// <summary>
        /// The month is stored exactly as passed, with no rounding to the first day; a null
        /// subscription throws at the first read.
        /// </summary>
        public DBShieldBillingMonth(DBDeployedSubscription subscription,
                                    DateTimeOffset billingMonth,
                                    int numberOfUsers,
                                    bool freeMonth)
        {
            TenantID = subscription.TenantID;
            SubscriptionID = subscription.SubscriptionID;
            BillingMonth = billingMonth;
            NumberOfUsers = numberOfUsers;
            FreeMonth = freeMonth;
        }
    }
}
