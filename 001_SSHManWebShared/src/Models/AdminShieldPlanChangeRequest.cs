/*
 * Holds an admin's request to move a tenant subscription to a plan, serialized as JSON under fixed
 * property names, with every string defaulting to empty.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AdminShieldPlanChangeRequest
    {
        public const int MaxPlanIDLength = 100;
        public const int MaxReasonLength = 500;

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("PlanID")]
        public string PlanID { get; set; } = string.Empty;

        [JsonPropertyName("Reason")]
        public string Reason { get; set; } = string.Empty;

        [JsonConstructor]
        public AdminShieldPlanChangeRequest() { }

        /// <summary>
        /// Copies tenant, subscription and the subscription's current PlanID. Reason stays empty
        /// and PlanID holds the current plan until the caller overwrites them. A null subscription
        /// throws NullReferenceException.
        /// </summary>
        public AdminShieldPlanChangeRequest(DBDeployedSubscription subscription)
        {
            TenantID = subscription.TenantID;
            SubscriptionID = subscription.SubscriptionID;
            PlanID = subscription.PlanID;
        }

        public AdminShieldPlanChangeRequest(
            string tenantID,
            string subscriptionID,
            string planID,
            string reason)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            PlanID = planID;
            Reason = reason;
        }
    }
}
