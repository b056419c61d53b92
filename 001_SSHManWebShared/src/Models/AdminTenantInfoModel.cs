/*
 * Gathers a tenant's settings into one JSON-serializable model: billing and plan fields, GitHub
 * options, BYOK vaults, owners, SIEM connection and IP restriction. Both data constructors copy
 * from a stored DBTenantInformationModel and mark the result as existing. The fuller constructor
 * also takes the GitHub CA public key and the vault list. IsNewLogAnalyticsSiem checks this
 * model's own SIEM fields to decide whether they describe a Log Analytics workspace plus a region.
 */
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Models
{
    public class AdminTenantInfoModel
    {
        [JsonPropertyName("GHPublicKey")]
        public string GHPublicKey { get; set; } = string.Empty;
        [JsonPropertyName("KeyLocation")]
        public string KeyLocation { get; set; } = string.Empty;
        [JsonPropertyName("BYOKKeys")]
        public List<AKVModel> BYOKKeys { get; set; } = new List<AKVModel>();
        /// <summary>
        /// [Required] fails only on null, so the empty list set here already passes validation.
        /// </summary>
        [Required]
        [JsonPropertyName("Owners")]
        public List<AADObjectModel> Owners { get; set; } = new List<AADObjectModel>();
        [JsonPropertyName("GhUrl")]
        public string GhUrl { get; set; } = string.Empty;
        /// <summary>
        /// Neither data constructor fills GhToken, so it stays empty unless set afterwards.
        /// </summary>
        [JsonPropertyName("GhToken")]
        public string GhToken { get; set; } = string.Empty;

        [JsonPropertyName("GHSuffix")]
        public string GHSuffix { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to "Sentinel". Both constructors reapply this when the stored type is null,
        /// empty or whitespace, and IsNewLogAnalyticsSiem only passes for this exact value.
        /// </summary>
        [JsonPropertyName("SIEMType")]
        public string SIEMType { get; set; } = "Sentinel";

        /// <summary>
        /// The constructors never populate this list, so a copied tenant starts with no restricted
        /// IPs.
        /// </summary>
        [JsonPropertyName("RestrictedIPs")]
        public List<string> RestrictedIPs { get; set; } = new List<string>();

        public AdminTenantInfoModel()
        {
        }

        /// <summary>
        /// A null existingGHKey leaves GHPublicKey empty, and akvs is used only when the stored
        /// tenant has BYOK set. TrialExpiryDate, IpRestrictionEnabled, RestrictedIPs, GhToken and
        /// the Ga fields are not copied and keep their defaults.
        /// </summary>
        public AdminTenantInfoModel(DBTenantInformationModel oldTenantInfo, DBCAKeys existingGHKey, List<AKVModel> akvs)
        {
            TenantID = oldTenantInfo.TenantID;
            DualKeyRequired = oldTenantInfo.DualKeyRequired;
            GitHubEnabled = oldTenantInfo.GitHubEnabled;
            GitHubCertLength = oldTenantInfo.GitHubCertLength;
            BYOK = oldTenantInfo.BYOK;
            KeyLocation = oldTenantInfo.KeyLocation;
            SubscriptionID = oldTenantInfo.SubscriptionID;
            PlanName = oldTenantInfo.PlanName;
            FriendlyName = oldTenantInfo.FriendlyName;
            IsActive = oldTenantInfo.IsActive;

            if (existingGHKey != null)
            {
                GHPublicKey = existingGHKey.PublicKey;
            }

            //If AKV LIST
            if (BYOK)
            {
                // The caller's list reference is stored, not copied, so later changes to akvs show
                // through here.
                BYOKKeys = akvs;
            }

            // Each billing owner becomes an AADObjectModel appended to Owners. Owners starts as a
            // fresh empty list per instance, so nothing is duplicated.
            foreach (DBBillingOwners i in oldTenantInfo.BillingOwners)
            {
                Owners.Add(new AADObjectModel(i));
            }

            GhUrl = oldTenantInfo.GhUrl;
            IsAzure = oldTenantInfo.AzureBilling;
            GhMappingEnabled = oldTenantInfo.GhMappingEnabled;
            GhSuffixMapping = oldTenantInfo.GhSuffixMapping;
            GHSuffix = oldTenantInfo.GHSuffix;
            // Set only by the data constructors; the parameterless one leaves Exists false.
            Exists = true;
            SIEMID = oldTenantInfo.SIEMID;
            SIEMConnected = oldTenantInfo.SIEMConnected;
            SIEMURL = oldTenantInfo.SIEMURL;
            SIEMType = oldTenantInfo.SIEMType;
            if (string.IsNullOrWhiteSpace(SIEMType))
            {
                SIEMType = "Sentinel";
            }
            // SIEMKey is filled from SIEMKeyLocation only when the stored record passes its own
            // check. Otherwise SIEMKey stays null.
            if (oldTenantInfo.IsNewLogAnalyticsSiem())
            {
                SIEMKey = oldTenantInfo.SIEMKeyLocation;
            }
            SIEMTopic = oldTenantInfo.SIEMTopic;
        }
        /// <summary>
        /// Performs the same copy as the fuller constructor but leaves GHPublicKey and BYOKKeys
        /// empty, even when BYOK is true.
        /// </summary>
        public AdminTenantInfoModel(DBTenantInformationModel oldTenantInfo)
        {
            TenantID = oldTenantInfo.TenantID;
            DualKeyRequired = oldTenantInfo.DualKeyRequired;
            GitHubEnabled = oldTenantInfo.GitHubEnabled;
            GitHubCertLength = oldTenantInfo.GitHubCertLength;
            BYOK = oldTenantInfo.BYOK;
            KeyLocation = oldTenantInfo.KeyLocation;
            SubscriptionID = oldTenantInfo.SubscriptionID;
            PlanName = oldTenantInfo.PlanName;
            FriendlyName = oldTenantInfo.FriendlyName;
            IsActive = oldTenantInfo.IsActive;

            foreach (DBBillingOwners i in oldTenantInfo.BillingOwners)
            {
                Owners.Add(new AADObjectModel(i));
            }

            GhUrl = oldTenantInfo.GhUrl;
            GhSuffixMapping = oldTenantInfo.GhSuffixMapping;
            GHSuffix = oldTenantInfo.GHSuffix;
            IsAzure = oldTenantInfo.AzureBilling;
            GhMappingEnabled = oldTenantInfo.GhMappingEnabled;
            Exists = true;
            SIEMID = oldTenantInfo.SIEMID;
            SIEMConnected = oldTenantInfo.SIEMConnected;
            SIEMURL = oldTenantInfo.SIEMURL;
            SIEMType = oldTenantInfo.SIEMType;
            if (string.IsNullOrWhiteSpace(SIEMType))
            {
                SIEMType = "Sentinel";
            }
            if (oldTenantInfo.IsNewLogAnalyticsSiem())
            {
                SIEMKey = oldTenantInfo.SIEMKeyLocation;
            }
            SIEMTopic = oldTenantInfo.SIEMTopic;
        }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }
        [JsonPropertyName("DualKeyRequired")]
        public bool DualKeyRequired { get; set; }
        [JsonPropertyName("GitHubEnabled")]
        public bool GitHubEnabled { get; set; }
        [JsonPropertyName("GitHubCertLength")]
        public int GitHubCertLength { get; set; }
        [JsonPropertyName("BYOK")]
        public bool BYOK { get; set; }

        [JsonPropertyName("Exists")]
        public bool Exists { get; set; }
        [Required]
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }
        [Required]
        [JsonPropertyName("PlanName")]
        public string PlanName { get; set; }
        [Required(ErrorMessage = "Please enter a name for your subscription.")]
        [JsonPropertyName("FriendlyName")]
        public string FriendlyName { get; set; }
        [JsonPropertyName("IsAzure")]
        public bool IsAzure { get; set; }
        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }
        [JsonPropertyName("GhMappingEnabled")]
        public bool GhMappingEnabled { get; set; }
        [JsonPropertyName("GhSuffixMapping")]
        public bool GhSuffixMapping { get; set; }
        [JsonPropertyName("SIEMConnected")]
        public bool SIEMConnected { get; set; }
        [JsonPropertyName("SIEMID")]
        public string SIEMID { get; set; }
        [JsonPropertyName("SIEMKey")]
        public string SIEMKey { get; set; }
        [JsonPropertyName("SIEMURL")]
        public string SIEMURL { get; set; }
        [JsonPropertyName("SIEMTopic")]
        public string SIEMTopic { get; set; }
        /// <summary>
        /// The UTC date after which the tenant's TRIAL plan is no longer valid.
        /// </summary>
        [JsonPropertyName("TrialExpiryDate")]
        public DateTimeOffset? TrialExpiryDate { get; set; }
        /// <summary>
        /// Whether per-IP access control is enabled for this tenant.
        /// </summary>
        [JsonPropertyName("IpRestrictionEnabled")]
        public bool IpRestrictionEnabled { get; set; }
        /// <summary>
        /// Optional GA4 Measurement Protocol client_id captured at tenant creation.
        /// </summary>
        [JsonPropertyName("GaClientId")]
        public string? GaClientId { get; set; }
        /// <summary>
        /// Optional GA4 Measurement Protocol session_id captured at tenant creation.
        /// </summary>
        [JsonPropertyName("GaSessionId")]
        public string? GaSessionId { get; set; }

        /// <summary>
        /// Returns true only when every check passes: SIEM is connected, the type is exactly
        /// "Sentinel", SIEMID and SIEMKey are non-blank, SIEMID contains a workspace resource path,
        /// and SIEMKey is one of AppConstants.AZUREREGIONS.
        /// </summary>
        public bool IsNewLogAnalyticsSiem()
        {
            if (!SIEMConnected)
            {
                return false;
            }
            // This is an ordinal, case-sensitive comparison, so "sentinel" returns false.
            if (SIEMType != "Sentinel")
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(SIEMID) || string.IsNullOrWhiteSpace(SIEMKey))
            {
                return false;
            }
            // For example,
            // "/subscriptions/abc/resourceGroups/rg1/providers/Microsoft.OperationalInsights/workspaces/ws1"
            // matches. The leading slash is optional and the pattern is unanchored, so such a path
            // embedded in a longer string also matches.
            string pattern = @"\/?subscriptions\/(?<subscriptionId>[^\/]+)\/resourceGroups\/(?<resourceGroup>[^\/]+)\/providers\/[^\/]+\/workspaces\/(?<workspace>[^\/]+)";
            // IgnoreCase lets segment names such as "ResourceGroups" or "SUBSCRIPTIONS" match as
            // well.
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(SIEMID);
            if (!match.Success)
            {
                return false;
            }
            // In this case SIEMKey holds a region name rather than a key, and it must appear in
            // the region list for the check to pass.
            return AppConstants.AZUREREGIONS.Contains(SIEMKey);
        }
    }
}
