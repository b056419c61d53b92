/*
 * Holds the stored settings of one subscription: identity, plan, name, status flags, billing block
 * state, support plan, SIEM connection details and MSP management. Three constructors build it.
 * One starts a new subscription that is active, has its SIEM fields cleared and holds a full
 * tenant license. One copies another instance field by field. One converts a deployed
 * subscription, taking activation from the source and the support plan from the caller.
 * IsNewLogAnalyticsSiem checks whether the SIEM fields form a complete workspace setup of type
 * "Sentinel".
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldSubModel
    {
        public DBShieldSubModel()
        {
        }

        /// <summary>
        /// FullTenantLicense is set explicitly here; NotificationEmail stays at its empty-string
        /// default and SupportPlan at zero.
        /// </summary>
        public DBShieldSubModel(string subscriptionId, string tenantId, string planId, string friendlyName)
        {
            SubscriptionID = subscriptionId;
            TenantID = tenantId;
            PlanID = planId;
            FriendlyName = friendlyName;
            Active = true;
            Deleted = false;
            SIEMConnected = false;
            SIEMID = string.Empty;
            SIEMKeyLocation = string.Empty;
            SIEMURL = string.Empty;
            SIEMType = "Sentinel";
            SIEMTopic = string.Empty;
            FullTenantLicense = true;   // default = full tenant license
        }

        /// <summary>
        /// Copies each property one at a time, so a property added to the class keeps its default
        /// in the copy unless it is also copied here; source must not be null.
        /// </summary>
        public DBShieldSubModel(DBShieldSubModel source)
        {
            SubscriptionID = source.SubscriptionID;
            TenantID = source.TenantID;
            PlanID = source.PlanID;
            FriendlyName = source.FriendlyName;
            NotificationEmail = source.NotificationEmail;
            Active = source.Active;
            Deleted = source.Deleted;
            BlockAuthentication = source.BlockAuthentication;
            SupportPlan = source.SupportPlan;
            SIEMConnected = source.SIEMConnected;
            SIEMID = source.SIEMID;
            SIEMKeyLocation = source.SIEMKeyLocation;
            SIEMURL = source.SIEMURL;
            SIEMType = source.SIEMType;
            SIEMTopic = source.SIEMTopic;
            FullTenantLicense = source.FullTenantLicense;
            BillingBlocked = source.BillingBlocked;
            BillingBlockedDate = source.BillingBlockedDate;
            MSPManaged = source.MSPManaged;
            MSPTenantID = source.MSPTenantID;
        }

        /// <summary>
        /// Unlike the new-subscription constructor, this one does not set FullTenantLicense, so it
        /// keeps its initializer value of true; BillingBlocked and MSPManaged stay false and
        /// NotificationEmail stays empty.
        /// </summary>
        public DBShieldSubModel(DBDeployedSubscription subscription, int supportPlan)
        {
            SubscriptionID = subscription.SubscriptionID;
            TenantID = subscription.TenantID;
            PlanID = subscription.PlanID;
            FriendlyName = subscription.SubscriptionName;
            Active = subscription.Activated;
            Deleted = false;
            SupportPlan = supportPlan;
            SIEMConnected = false;
            SIEMID = string.Empty;
            SIEMKeyLocation = string.Empty;
            SIEMURL = string.Empty;
            SIEMType = "Sentinel";
            SIEMTopic = string.Empty;
        }

        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string? TenantID { get; set; }

        [JsonPropertyName("PlanID")]
        public string? PlanID { get; set; }

        /// <summary>
        /// FriendlyName has no initializer, so the parameterless constructor leaves it null.
        /// </summary>
        [MaxLength(100)]
        [JsonPropertyName("FriendlyName")]
        public string FriendlyName { get; set; }

        [JsonPropertyName("NotificationEmail")]
        public string NotificationEmail { get; set; } = "";

        [JsonPropertyName("Active")]
        public bool Active { get; set; }

        [JsonPropertyName("Deleted")]
        public bool Deleted { get; set; }

        [JsonPropertyName("BlockAuthentication")]
        public bool BlockAuthentication { get; set; }

        /// <summary>True when billing for the subscription is blocked.</summary>
        [JsonPropertyName("BillingBlocked")]
        public bool BillingBlocked { get; set; }

        /// <summary>UTC timestamp of when billing was first blocked.</summary>
        [JsonPropertyName("BillingBlockedDate")]
        public DateTimeOffset? BillingBlockedDate { get; set; }

        /// <summary>
        /// A plain integer not interpreted in this class; the constructors set it to zero, the
        /// caller's value, or the copied value.
        /// </summary>
        [JsonPropertyName("SupportPlan")]
        public int SupportPlan { get; set; }

        [JsonPropertyName("SIEMConnected")]
        public bool SIEMConnected { get; set; }

        // the Log Analytics Workspace ID
        [MaxLength(256)]
        [JsonPropertyName("SIEMID")]
        public string SIEMID { get; set; } = string.Empty;

        // the Azure region of the Log Analytics Workspace
        [MaxLength(256)]
        [JsonPropertyName("SIEMKeyLocation")]
        public string SIEMKeyLocation { get; set; } = string.Empty;

        // the API endpoint URL (e.g., Palo Alto Cortex XDR FQDN)
        [MaxLength(256)]
        [JsonPropertyName("SIEMURL")]
        public string SIEMURL { get; set; } = string.Empty;

        // the type of SIEM (e.g., Sentinel, Cortex)
        [MaxLength(100)]
        [JsonPropertyName("SIEMType")]
        public string SIEMType { get; set; } = "Sentinel";

        // the Azure Event Hub topic name (for Palo Alto Cortex XDR)
        [MaxLength(256)]
        [JsonPropertyName("SIEMTopic")]
        public string SIEMTopic { get; set; } = string.Empty;

        [JsonPropertyName("FullTenantLicense")]
        public bool FullTenantLicense { get; set; } = true;

        /// <summary>
        /// All six conditions must hold and are evaluated left to right, stopping at the first
        /// false, so the regex only runs after the earlier checks pass. SIEMID must contain a path
        /// of the form
        /// subscriptions/{id}/resourceGroups/{group}/providers/{provider}/workspaces/{name},
        /// matched case-insensitively anywhere in the string. SIEMKeyLocation must be contained in
        /// AppConstants.AZUREREGIONS. Example: SIEMConnected true with SIEMType "sentinel" fails,
        /// because the type comparison is case-sensitive.
        /// </summary>
        public bool IsNewLogAnalyticsSiem() =>
            SIEMConnected
            && SIEMType == "Sentinel"
            && !string.IsNullOrWhiteSpace(SIEMID)
            && !string.IsNullOrWhiteSpace(SIEMKeyLocation)
            && Regex.Match(SIEMID, @"\/?subscriptions\/(?<subscriptionId>[^\/]+)\/resourceGroups\/(?<resourceGroup>[^\/]+)\/providers\/[^\/]+\/workspaces\/(?<workspace>[^\/]+)", RegexOptions.IgnoreCase).Success
            && AppConstants.AZUREREGIONS.Contains(SIEMKeyLocation);

        /// <summary>MSP tenant ID — the tenant of the managing MSP, if this subscription
        /// is under MSP management.</summary>
        [MaxLength(50)]
        [JsonPropertyName("MSPTenantID")]
        public string MSPTenantID { get; set; } = string.Empty;

        /// <summary>True when this subscription is managed by an MSP.</summary>
        [JsonPropertyName("MSPManaged")]
        public bool MSPManaged { get; set; }
    }
}
