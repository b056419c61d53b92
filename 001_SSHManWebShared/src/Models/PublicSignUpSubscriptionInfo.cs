/*
 * Holds one subscription's signup state for JSON exchange, along with a billing request and two
 * client and session ID strings. It can be built in two ways: copied from a stored deployed
 * subscription, or filled with defaults for a new tenant and plan. The JSON attributes fix each
 * property's wire name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class PublicSignUpSubscriptionInfo
    {
        [JsonPropertyName("StripeBillingReq")]
        public StripeBillingRequest StripeBillingReq { get; set; } = new();
        [JsonPropertyName("GaClientId")]
        public string GaClientId { get; set; } = string.Empty;
        [JsonPropertyName("GaSessionId")]
        public string GaSessionId { get; set; } = string.Empty;

        /// <summary>
        /// System.Text.Json uses this constructor when deserializing, then sets properties by name.
        /// Properties without an initializer stay null unless the JSON supplies them.
        /// </summary>
        [JsonConstructor]
        public PublicSignUpSubscriptionInfo()
        {
        }

        /// <summary>
        /// Copies the stored subscription field by field, mapping its EndpointUrl onto HostingURL.
        /// StripeBillingReq and the two ID strings keep their initializer defaults, and
        /// TrialExpiryDate stays null.
        /// </summary>
        public PublicSignUpSubscriptionInfo(DBDeployedSubscription subscription, List<string> availableLocations)
        {
            SubscriptionID = subscription.SubscriptionID;
            TenantID = subscription.TenantID;
            SubscriptionName = subscription.SubscriptionName;
            PlanID = subscription.PlanID;
            ManagedHosted = subscription.ManagedHosted;
            SharedHosting = subscription.SharedHosting;
            HostingLocation = subscription.HostingLocation;
            HostingURL = subscription.EndpointUrl;
            Activated = subscription.Activated;
            Deploying = subscription.Deploying;
            Ready = subscription.Ready;
            AzureBilling = subscription.AzureBilling;
            AvailableLocations = availableLocations;
        }

        public PublicSignUpSubscriptionInfo(string tenantID, string planID, List<string> availableLocations)
        {
            // A fresh GUID serves as the ID for a subscription that has not been stored yet.
            SubscriptionID = Guid.NewGuid().ToString();
            TenantID = tenantID;
            SubscriptionName = string.Empty;
            PlanID = planID;
            ManagedHosted = true;
            SharedHosting = true;
            // Picks the first offered location, or the empty string when the list is empty; for
            // example, ["a","b"] gives "a".
            HostingLocation = availableLocations.FirstOrDefault(string.Empty);
            HostingURL = string.Empty;
            Activated = false;
            Deploying = false;
            Ready = false;
            AzureBilling = false;
            // Stores the caller's list reference, so later changes to that list show through here.
            AvailableLocations = availableLocations;
        }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }
        [JsonPropertyName("SubscriptionName")]
        public string SubscriptionName { get; set; }
        [JsonPropertyName("PlanID")]
        public string PlanID { get; set; }
        [JsonPropertyName("ManagedHosted")]
        public bool ManagedHosted { get; set; }
        [JsonPropertyName("SharedHosting")]
        public bool SharedHosting { get; set; }
        [JsonPropertyName("HostingLocation")]
        public string HostingLocation { get; set; }
        [JsonPropertyName("HostingURL")]
        public string HostingURL { get; set; }
        [JsonPropertyName("Activated")]
        public bool Activated { get; set; }
        [JsonPropertyName("Deploying")]
        public bool Deploying { get; set; }
        [JsonPropertyName("Ready")]
        public bool Ready { get; set; }
        [JsonPropertyName("AzureBilling")]
        public bool AzureBilling { get; set; }
        [JsonPropertyName("AvailableLocations")]
        public List<string> AvailableLocations { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it is null unless assigned or deserialized.
        /// </summary>
        [JsonPropertyName("TrialExpiryDate")]
        public DateTimeOffset? TrialExpiryDate { get; set; }
    }
}
