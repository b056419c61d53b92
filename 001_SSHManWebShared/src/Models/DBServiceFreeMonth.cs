/*
 * Records a free-month period for a subscription in a tenant, with a creation time and an expiry
 * time.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBServiceFreeMonth
    {
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        /// <summary>
        /// These defaults use DateTimeOffset.Now with the local offset, not UTC, and give an expiry
        /// 30 days after creation.
        /// </summary>
        [JsonPropertyName("CreateDate")]
        public DateTimeOffset CreateDate { get; set; } = DateTimeOffset.Now;

        [JsonPropertyName("ExpiryDate")]
        public DateTimeOffset ExpiryDate { get; set; } = DateTimeOffset.Now.AddDays(30);

        public DBServiceFreeMonth()
        {

        }
        /// <summary>
        /// The CreateDate default of now is kept, and only the expiry is taken from the caller.
        /// </summary>
        public DBServiceFreeMonth(string subscriptionId, string tenantId, DateTimeOffset expiryDate)
        {
            SubscriptionID = subscriptionId;
            TenantID = tenantId;
            this.ExpiryDate = expiryDate;
        }
    }


}
