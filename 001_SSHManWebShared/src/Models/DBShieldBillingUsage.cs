/*
 * Tracks one named usage quantity for a subscription and month through a send status, starting as
 * Pending with a status timestamp, an optional sent date and the last error text. The building
 * constructor copies the keys and records which billing ID to use based on the subscription's
 * billing channel.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldBillingUsage
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("UsageName")]
        [StringLength(50)]
        public string UsageName { get; set; } = string.Empty;

        [JsonPropertyName("BillingMonth")]
        public DateTimeOffset BillingMonth { get; set; }

        [JsonPropertyName("UsageNumber")]
        public int UsageNumber { get; set; }

        [JsonPropertyName("AzureBilling")]
        public bool AzureBilling { get; set; }

        [JsonPropertyName("BillingSubscriptionID")]
        [StringLength(100)]
        public string BillingSubscriptionID { get; set; } = string.Empty;

        /// <summary>
        /// Starts as Pending; StatusDate defaults to creation time and is not updated by this class
        /// when Status changes.
        /// </summary>
        [JsonPropertyName("Status")]
        [StringLength(20)]
        public string Status { get; set; } = "Pending";

        [JsonPropertyName("StatusDate")]
        public DateTimeOffset StatusDate { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>
        /// Null until a send is recorded; this class never sets it.
        /// </summary>
        [JsonPropertyName("SentDate")]
        public DateTimeOffset? SentDate { get; set; }

        [JsonPropertyName("LastError")]
        public string LastError { get; set; } = string.Empty;

        public DBShieldBillingUsage()
        {
        }

        public DBShieldBillingUsage(DBDeployedSubscription subscription,
                                    DateTimeOffset billingMonth,
                                    string usageName,
                                    int usageNumber)
        {
            TenantID = subscription.TenantID;
            SubscriptionID = subscription.SubscriptionID;
            BillingMonth = billingMonth;
            UsageName = usageName;
            UsageNumber = usageNumber;
            // With AzureBilling true the subscription's own ID is recorded, otherwise its
            // StripeSubID; AzureBilling is copied too so the choice can be read back with the ID.
            BillingSubscriptionID = subscription.AzureBilling ? subscription.SubscriptionID : subscription.StripeSubID;
            AzureBilling = subscription.AzureBilling;
            Status = "Pending";
        }
    }
}
