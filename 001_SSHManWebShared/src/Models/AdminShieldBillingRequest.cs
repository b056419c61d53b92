/*
 * Holds an admin's billing request for one tenant subscription as JSON. Each property name is
 * fixed by JsonPropertyName, so renaming a C# property leaves the wire format unchanged. Strings
 * start empty rather than null, and the two date fields stay null unless set.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AdminShieldBillingRequest
    {
        public const int MaxReasonLength = 500;
        public const int MaxUsageNameLength = 50;

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("UsageName")]
        public string UsageName { get; set; } = string.Empty;

        [JsonPropertyName("Reason")]
        public string Reason { get; set; } = string.Empty;

        /// <summary>
        /// System.Text.Json uses this constructor, so deserialization builds an empty instance and
        /// then fills its properties from the JSON.
        /// </summary>
        [JsonConstructor]
        public AdminShieldBillingRequest() { }

        public AdminShieldBillingRequest(string tenantID, string subscriptionID, string reason)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            Reason = reason;
        }

        /// <summary>
        /// Runs the three-argument constructor first, so UsageName is the only field this body
        /// sets.
        /// </summary>
        public AdminShieldBillingRequest(
            string tenantID,
            string subscriptionID,
            string usageName,
            string reason)
            : this(tenantID, subscriptionID, reason)
        {
            UsageName = usageName;
        }

        [JsonPropertyName("BillingMonth")]
        public DateTimeOffset? BillingMonth { get; set; }

        [JsonPropertyName("FreeUntil")]
        public DateTimeOffset? FreeUntil { get; set; }

        [JsonPropertyName("ConfirmedFailedUsagesNotRecorded")]
        public bool ConfirmedFailedUsagesNotRecorded { get; set; }
    }
}
