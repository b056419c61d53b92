/*
 * Carries a plan request made of a tenant, subscription and plan ID, plus optional product and Ga
 * tracking values, keyed in JSON by fixed names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class InternalAzurePlanRequest
    {
        /// <summary>
        /// Leaves TenantID, SubscriptionID and PlanID null even though they are declared
        /// non-nullable, because they have no initializers.
        /// </summary>
        public InternalAzurePlanRequest()
        {

        }
        /// <summary>
        /// The last three arguments default to null, so a caller passing only the three IDs gets
        /// null Product, GaClientId and GaSessionId.
        /// </summary>
        public InternalAzurePlanRequest(string tenantID, string subscriptionID, string planID, string? product = null, string? gaClientId = null, string? gaSessionId = null)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            PlanID = planID;
            Product = product;
            GaClientId = gaClientId;
            GaSessionId = gaSessionId;
        }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("PlanID")]
        public string PlanID { get; set; }

        [JsonPropertyName("Product")]
        public string? Product { get; set; }

        [JsonPropertyName("GaClientId")]
        public string? GaClientId { get; set; }

        [JsonPropertyName("GaSessionId")]
        public string? GaSessionId { get; set; }

    }
}
