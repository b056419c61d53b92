/*
 * Tracks a trial subscription per tenant. It records when the trial was created and when it
 * expires, whether it is active, and whether a real subscription was activated.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBServiceTrialSubscription
    {
        /// <summary>
        /// Marks which constructor JSON deserialization uses, since more than one constructor
        /// exists.
        /// </summary>
        [JsonConstructor]
        public DBServiceTrialSubscription() { }
        /// <summary>
        /// A new trial starts active with no real subscription. It uses the default dates, now and
        /// 30 days from now in UTC.
        /// </summary>
        public DBServiceTrialSubscription(PublicSignUpSubscriptionInfo subscription)
        {
            this.SubscriptionID = subscription.SubscriptionID;
            this.TenantID = subscription.TenantID;
            this.IsActive = true;
            this.ActivatedRealSub = false;
        }

        /// <summary>
        /// Copies the stored dates as they are, rather than restarting the 30-day window.
        /// </summary>
        public DBServiceTrialSubscription(DBServiceTrialSubscription subscription)
        {
            this.SubscriptionID = subscription.SubscriptionID;
            this.TenantID = subscription.TenantID;
            this.CreateDate = subscription.CreateDate;
            this.ExpiryDate = subscription.ExpiryDate;
            this.IsActive = subscription.IsActive;
            this.ActivatedRealSub = subscription.ActivatedRealSub;
        }

        /// <summary>
        /// Because TenantID is the key, there can be at most one trial row per tenant.
        /// </summary>
        [Key]
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }


        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("CreateDate")]
        public DateTimeOffset CreateDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("ExpiryDate")]
        public DateTimeOffset ExpiryDate { get; set; } = DateTimeOffset.UtcNow.AddDays(30);

        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }

        [JsonPropertyName("ActivatedRealSub")]
        public bool ActivatedRealSub { get; set; }
    }



}
