/*
 * Carries a subscription through sign-up, either loaded from an existing DBRadiusSubscriptionModel
 * or started fresh from a tenant and plan. Both mapping constructors fill the subscription,
 * hosting and status fields and the available locations. Neither one sets TrialExpiryDate,
 * StripeBillingReq, GaClientId or GaSessionId, so these keep their defaults. The pattern on
 * HostingURL applies only when DataAnnotations validation is run over the model.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SignUpSubscriptionModel
    {
        [JsonPropertyName("SubscriptionId")]
        public string? SubscriptionId { get; set; }

        [JsonPropertyName("TenantId")]
        public string? TenantId { get; set; }

        [JsonPropertyName("SubscriptionName")]
        public string? SubscriptionName { get; set; }

        [JsonPropertyName("PlanID")]
        public string? PlanID { get; set; }

        [JsonPropertyName("ManagedHosted")]
        public bool ManagedHosted { get; set; }

        [JsonPropertyName("SharedHosting")]
        public bool SharedHosting { get; set; }

        [JsonPropertyName("HostingSubscriptionID")]
        public string HostingSubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("HostingResourceGroup")]
        public string HostingResourceGroup { get; set; } = string.Empty;

        [JsonPropertyName("HostingLocation")]
        public string HostingLocation { get; set; } = string.Empty;

        /// <summary>
        /// The pattern accepts one or more letters, digits, hyphens or dots, so abc-01 and ab.cd
        /// pass and ab_cd fails. RegularExpressionAttribute treats an empty string as valid, so the
        /// empty default is not rejected.
        /// </summary>
        [JsonPropertyName("HostingURL")]
        [RegularExpression("^[a-zA-Z0-9-\\.]+$", ErrorMessage = "HostingURL can only contain a-z, 0-9, and - characters.")]
        public string HostingURL { get; set; } = string.Empty;

        [JsonPropertyName("Activated")]
        public bool Activated { get; set; }

        [JsonPropertyName("Deploying")]
        public bool Deploying { get; set; }

        [JsonPropertyName("Ready")]
        public bool Ready { get; set; }

        [JsonPropertyName("AzureBilling")]
        public bool AzureBilling { get; set; }

        [JsonPropertyName("TrialExpiryDate")]
        public DateTimeOffset? TrialExpiryDate { get; set; }

        [JsonPropertyName("AvailableLocations")]
        public List<string> AvailableLocations { get; set; } = new();

        /// <summary>
        /// Initialized to a new object, so it is not null after the empty constructor or when the
        /// JSON omits the key.
        /// </summary>
        [JsonPropertyName("StripeBillingReq")]
        public StripeBillingRequest StripeBillingReq { get; set; } = new();

        [JsonPropertyName("GaClientId")]
        public string? GaClientId { get; set; }

        [JsonPropertyName("GaSessionId")]
        public string? GaSessionId { get; set; }

        public SignUpSubscriptionModel() { }

        public SignUpSubscriptionModel(DBRadiusSubscriptionModel subscription, List<string> availableLocations)
        {
            SubscriptionId = subscription.SubscriptionId;
            TenantId = subscription.TenantId;
            SubscriptionName = subscription.SubscriptionName;
            PlanID = subscription.PlanID;
            ManagedHosted = subscription.ManagedHosted;
            SharedHosting = subscription.SharedHosting;
            HostingSubscriptionID = subscription.HostingSubscriptionID;
            HostingResourceGroup = subscription.HostingResourceGroup;
            HostingLocation = subscription.HostingLocation;
            // The stored EndpointUrl becomes HostingURL with no pattern check, so a value outside
            // the pattern gets through until the model is validated.
            HostingURL = subscription.EndpointUrl;
            Activated = subscription.Activated;
            Deploying = subscription.Deploying;
            Ready = subscription.Ready;
            AzureBilling = subscription.AzureBilling;
            AvailableLocations = availableLocations;
        }

        public SignUpSubscriptionModel(string tenantID, string planID, List<string> availableLocations)
        {
            // A fresh identifier is generated for each new sign-up, in the 36-character hyphenated
            // form that Guid.ToString() produces.
            SubscriptionId = Guid.NewGuid().ToString();
            TenantId = tenantID;
            SubscriptionName = string.Empty;
            PlanID = planID;
            ManagedHosted = true; // all our hosting options are managed
            SharedHosting = true; // default is to use shared resource group hosting
            HostingSubscriptionID = string.Empty;
            HostingResourceGroup = string.Empty;
            HostingLocation = string.Empty;
            HostingURL = string.Empty;
            Activated = false;
            AzureBilling = false;
            Deploying = false;
            Ready = false;
            AvailableLocations = availableLocations;
        }
    }
}
