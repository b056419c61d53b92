using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model representing per-tenant overrides for a TEAP eduroam policy stage, as stored in the 'dbaccesspolicyteapstages' Azure Table Storage table.
    /// The PartitionKey is the SubscriptionID and the RowKey is "{PolicyID}_{Stage}", which encodes into the same blob key used by the global
    /// 'teapPolicyStages' table (eduroamTEAPPolicy/Live/{PolicyID}_{Stage}.json).
    /// The Stage property is stored as part of the row key and must always be populated.
    /// </summary>
    public class DBAccessPolicyTeapStageModel
    {
        /// <summary>
        /// The subscription that owns this override.
        /// </summary>
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        /// <summary>
        /// The parent eduroam policy ID whose TEAP stage this override applies to.
        /// </summary>
        [JsonPropertyName("PolicyID")]
        public string PolicyID { get; set; } = string.Empty;

        /// <summary>
        /// The tenant that owns this override.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        /// <summary>
        /// The tenant AccessPolicy ID that was passed to the TeapStagesProvider that created this row.
        /// </summary>
        [JsonPropertyName("AccessPolicyID")]
        public string AccessPolicyID { get; set; } = string.Empty;

        /// <summary>
        /// The TEAP stage number (1-4) this override applies to; must match the stage number embedded in the parent RowKey.
        /// </summary>
        [JsonPropertyName("Stage")]
        public TeapStage Stage { get; set; }

        /// <summary>
        /// The LDAP attribute that holds the certificates required for authorisation (e.g. description, employeeType).
        /// </summary>
        [JsonPropertyName("AuthorizationCertificateAttribute")]
        public string AuthorizationCertificateAttribute { get; set; } = string.Empty;

        /// <summary>
        /// The prefix applied to each certificate value stored in the authorisation certificate LDAP attribute.
        /// </summary>
        [JsonPropertyName("AuthorizationCertificateAttributePrefix")]
        public string AuthorizationCertificateAttributePrefix { get; set; } = string.Empty;

        /// <summary>
        /// The array of object types to search in for the authorisation attribute (only used for versions earlier than 2.2.5).
        /// </summary>
        [JsonPropertyName("AuthorizationCertificateObjectType")]
        public string AuthorizationCertificateObjectType { get; set; } = string.Empty;

        /// <summary>
        /// Whether to include group memberships in the authorisation decision.
        /// </summary>
        [JsonPropertyName("CheckGroupMembership")]
        public bool CheckGroupMembership { get; set; }

        /// <summary>
        /// Whether to include device health results in the authorisation decision.
        /// </summary>
        [JsonPropertyName("CheckDeviceHealth")]
        public bool CheckDeviceHealth { get; set; }

        /// <summary>
        /// Whether to include an OCSP check in the authorisation decision.
        /// </summary>
        [JsonPropertyName("CheckOCSP")]
        public bool CheckOCSP { get; set; }

        /// <summary>
        /// The list of EKUs that must be present in the authorisation certificate (comma-delimited string).
        /// </summary>
        [JsonPropertyName("RequiredEKUs")]
        public string RequiredEKUs { get; set; } = string.Empty;

        /// <summary>
        /// The name of the VLAN to provision if the authorisation succeeds and VLAN provisioning is required (Stage 4 only).
        /// </summary>
        [JsonPropertyName("VLANName")]
        public string VLANName { get; set; } = string.Empty;

        /// <summary>
        /// The LDAP attribute that holds the certificates required for VLAN provisioning.
        /// </summary>
        [JsonPropertyName("VLANCertificateAttribute")]
        public string VLANCertificateAttribute { get; set; } = string.Empty;

        /// <summary>
        /// The prefix applied to each certificate value stored in the VLAN certificate LDAP attribute.
        /// </summary>
        [JsonPropertyName("VLANCertificateAttributePrefix")]
        public string VLANCertificateAttributePrefix { get; set; } = string.Empty;

        /// <summary>
        /// Initialises a new, empty DBAccessPolicyTeapStageModel.
        /// </summary>
        public DBAccessPolicyTeapStageModel()
        {
        }

        /// <summary>
        /// Initialises a new DBAccessPolicyTeapStageModel from a tenant AccessPolicy resolved by the TeapStagesProvider and the matching global TEAPPolicy stage.
        /// </summary>
        /// <param name="accessPolicy">The tenant AccessPolicy that resolved the TEAP policy stage (provides tenant, subscription, and the AccessPolicyID used).</param>
        /// <param name="stage">The TEAP stage number (1-4) the resolved TeapStageModel belongs to.</param>
        /// <param name="teapStage">The resolved global TeapStageModel whose values will pre-populate this override row.</param>
        public DBAccessPolicyTeapStageModel(DBAccessPolicyModel accessPolicy, TeapStage stage, TeapStageModel teapStage)
        {
            // The null checks run before any assignment, so a missing argument throws without
            // leaving a half-populated row behind.
            ArgumentNullException.ThrowIfNull(accessPolicy);
            ArgumentNullException.ThrowIfNull(teapStage);

            // Identity fields come from the access policy rather than the global stage, so the row
            // lands in the subscription's partition and its key pairs PolicyID with Stage as
            // described for the RowKey.
            SubscriptionID = accessPolicy.SubscriptionID;
            PolicyID = accessPolicy.PolicyID;
            TenantID = accessPolicy.TenantID;
            AccessPolicyID = accessPolicy.AccessPolicyID;
            // Stage is set explicitly because UpdateFrom never touches it; leaving it out would
            // store the enum default and the row key would no longer match the intended stage.
            Stage = stage;
            // Override values are filled last through UpdateFrom, so the constructor and a later
            // refresh copy exactly the same set of fields.
            UpdateFrom(teapStage);
        }

        /// <summary>
        /// Initialises a new DBAccessPolicyTeapStageModel by cloning an existing stage row while reassigning the supplied subscription ID.
        /// </summary>
        /// <param name="existing">The existing per-tenant TEAP stage override to clone.</param>
        /// <param name="subscriptionID">The target subscription ID for this clone.</param>
        public DBAccessPolicyTeapStageModel(DBAccessPolicyTeapStageModel existing, string subscriptionID)
        {
            // A blank subscription ID is rejected as well as null, because SubscriptionID becomes
            // the PartitionKey and an empty partition would not tie the clone to any subscription.
            ArgumentNullException.ThrowIfNull(existing);
            ArgumentException.ThrowIfNullOrWhiteSpace(subscriptionID);

            // Only the subscription changes; PolicyID and Stage are copied unchanged, so the clone
            // keeps the same "{PolicyID}_{Stage}" row key under the new partition.
            SubscriptionID = subscriptionID;
            PolicyID = existing.PolicyID;
            TenantID = existing.TenantID;
            AccessPolicyID = existing.AccessPolicyID;
            Stage = existing.Stage;
            // Every override field is copied one by one; a field added to the class must also be
            // added here, or clones will silently carry its default.
            AuthorizationCertificateAttribute = existing.AuthorizationCertificateAttribute;
            AuthorizationCertificateAttributePrefix = existing.AuthorizationCertificateAttributePrefix;
            AuthorizationCertificateObjectType = existing.AuthorizationCertificateObjectType;
            CheckGroupMembership = existing.CheckGroupMembership;
            CheckDeviceHealth = existing.CheckDeviceHealth;
            CheckOCSP = existing.CheckOCSP;
            RequiredEKUs = existing.RequiredEKUs;
            VLANName = existing.VLANName;
            VLANCertificateAttribute = existing.VLANCertificateAttribute;
            VLANCertificateAttributePrefix = existing.VLANCertificateAttributePrefix;
        }

        /// <summary>
        /// Updates all override fields from a global TEAPPolicy stage model, used when refreshing an existing per-tenant row from the global default.
        /// Stage, SubscriptionID, PolicyID, TenantID, and AccessPolicyID are intentionally not changed by this method.
        /// </summary>
        /// <param name="teapStage">The TeapStageModel to copy override values from.</param>
        public void UpdateFrom(TeapStageModel teapStage)
        {
            // This throws before any field changes, so a null source never leaves the row partly
            // refreshed.
            ArgumentNullException.ThrowIfNull(teapStage);

            // Only override values are copied; the identity and key fields stay as they are, so a
            // refresh cannot move the row to another partition or stage.
            AuthorizationCertificateAttribute = teapStage.AuthorizationCertificateAttribute;
            AuthorizationCertificateAttributePrefix = teapStage.AuthorizationCertificateAttributePrefix;
            AuthorizationCertificateObjectType = teapStage.AuthorizationCertificateObjectType;
            CheckGroupMembership = teapStage.CheckGroupMembership;
            CheckDeviceHealth = teapStage.CheckDeviceHealth;
            CheckOCSP = teapStage.CheckOCSP;
            RequiredEKUs = teapStage.RequiredEKUs;
            VLANName = teapStage.VLANName;
            VLANCertificateAttribute = teapStage.VLANCertificateAttribute;
            VLANCertificateAttributePrefix = teapStage.VLANCertificateAttributePrefix;
        }
    }
}
