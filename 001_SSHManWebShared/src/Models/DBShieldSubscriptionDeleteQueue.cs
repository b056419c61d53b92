using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Queue entry for scheduled subscription deletion.
    /// Provides a 4-month grace period before full data deletion.
    /// </summary>
    public class DBShieldSubscriptionDeleteQueue
    {
        /// <summary>Subscription being deleted.</summary>
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        /// <summary>Tenant ID.</summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        /// <summary>Who requested the deletion.</summary>
        [JsonPropertyName("RequestedBy")]
        public string RequestedBy { get; set; } = string.Empty;

        /// <summary>User-friendly name of who requested it.</summary>
        [JsonPropertyName("RequestedByFriendlyName")]
        public string RequestedByFriendlyName { get; set; } = string.Empty;

        /// <summary>Reason for deletion.</summary>
        [JsonPropertyName("Reason")]
        public string Reason { get; set; } = string.Empty;

        /// <summary>UTC timestamp when deletion was requested.</summary>
        [JsonPropertyName("DateRequested")]
        public DateTimeOffset DateRequested { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>UTC timestamp when actual deletion should occur (DateRequested + 4 months).</summary>
        [JsonPropertyName("DateToDelete")]
        public DateTimeOffset DateToDelete { get; set; }

        /// <summary>True if deletion has been executed.</summary>
        [JsonPropertyName("IsDeleted")]
        public bool IsDeleted { get; set; }

        /// <summary>UTC timestamp when deletion was executed (null if not yet deleted).</summary>
        [JsonPropertyName("DateDeleted")]
        public DateTimeOffset? DateDeleted { get; set; }

        /// <summary>Parameterless constructor for serialization.</summary>
        [JsonConstructor]
        public DBShieldSubscriptionDeleteQueue()
        {
        }

        /// <summary>Constructor for creating a new deletion queue entry.</summary>
        public DBShieldSubscriptionDeleteQueue(DBShieldSubModel subscription, string requestedBy, 
            string requestedByFriendlyName, string reason)
        {
            // Assumes the subscription's IDs are non-null; the null-forgiving operator only
            // silences the warning and a null would be stored as-is.
            SubscriptionID = subscription.SubscriptionID!;
            TenantID = subscription.TenantID!;
            RequestedBy = requestedBy;
            RequestedByFriendlyName = requestedByFriendlyName;
            Reason = reason;
            DateRequested = DateTimeOffset.UtcNow;
            // 120 days is used as "4 months", so the actual date can differ from a calendar four
            // months by a day or two. DateRequested and this value read the clock separately and
            // may differ by a few ticks.
            DateToDelete = DateTimeOffset.UtcNow.AddDays(120); // 4 months
            // DateDeleted stays null until the deletion is executed.
            IsDeleted = false;
        }
    }
}
