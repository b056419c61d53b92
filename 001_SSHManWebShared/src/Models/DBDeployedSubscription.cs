/*
 * Stores one deployed subscription keyed by its ID, with its tenant, name and plan. It also holds
 * billing references, hosting choices such as managed, shared and location, the endpoint URL, and
 * three lifecycle flags.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A subscription as deployed: its plan, hosting and billing state.
    /// </summary>
    public class DBDeployedSubscription
    {
        /// <summary>
        /// Key marks SubscriptionID as the primary key, so one row exists per subscription.
        /// </summary>
        [Key]
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionName")]
        public string SubscriptionName { get; set; }

        [JsonPropertyName("PlanID")]
        public string PlanID { get; set; }

        [JsonPropertyName("StripeSubID")]
        public string StripeSubID { get; set; }

        /// <summary>
        /// Kept beside StripeSubID; this type itself does not tie the two together.
        /// </summary>
        [JsonPropertyName("AzureBilling")]
        public bool AzureBilling { get; set; }

        [JsonPropertyName("ManagedHosted")]
        public bool ManagedHosted { get; set; }

        [JsonPropertyName("SharedHosting")]
        public bool SharedHosting { get; set; }

        [JsonPropertyName("HostingLocation")]
        public string HostingLocation { get; set; }

        [JsonPropertyName("EndpointUrl")]
        public string EndpointUrl { get; set; }

        /// <summary>
        /// Activated, Deploying and Ready are independent booleans. Nothing in this type keeps them
        /// consistent, so any combination can be stored.
        /// </summary>
        [JsonPropertyName("Activated")]
        public bool Activated { get; set; }

        [JsonPropertyName("Deploying")]
        public bool Deploying { get; set; }

        [JsonPropertyName("Ready")]
        public bool Ready { get; set; }
    }
}
