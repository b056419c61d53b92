/*
 * Holds one audit record of a change to a network policy, with the lists and the field diff stored
 * as JSON text. The constructor takes the old and new policy, the acting user and the lists of
 * users assigned and unassigned. It copies the identity fields from the new policy and serializes
 * both user lists. It then calls ComputeChanges, which compares a fixed set of fields by their
 * ToString text and keeps only those that differ as NetworkPolicyFieldChange entries.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace SSHManWeb.Shared.Models
{
    public class DBNetworkPolicyChangedAuditModel
    {

        /// <summary>
        /// NotMapped keeps this out of the database mapping, but it is still serialized and
        /// defaults to 3 on every instance.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 3;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("PolicyID")]
        public string PolicyID { get; set; }

        [JsonPropertyName("ParentID")]
        public string ParentID { get; set; }

        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("ChangedBy")]
        public string ChangedBy { get; set; }

        [JsonPropertyName("ChangedByFriendlyName")]
        public string ChangedByFriendlyName { get; set; }

        [JsonPropertyName("Action")]
        public string Action { get; set; }

        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = "[]";

        [JsonPropertyName("UsersAssigned")]
        public string UsersAssigned { get; set; } = "[]";

        [JsonPropertyName("UsersUnassigned")]
        public string UsersUnassigned { get; set; } = "[]";

        [JsonConstructor]
        public DBNetworkPolicyChangedAuditModel() { }

        /// <summary>
        /// Both policies and changedBy must be non-null, or a NullReferenceException is thrown. The
        /// identity fields come only from newPolicy; oldPolicy is used only for the diff.
        /// </summary>
        public DBNetworkPolicyChangedAuditModel(
            DBShieldNetworkProfile oldPolicy,
            DBShieldNetworkProfile newPolicy,
            UserInfoFromClaimsModel changedBy,
            List<AADObjectModel> usersAssigned,
            List<AADObjectModel> usersUnassigned,
            string action)
        {
            this.TenantID        = newPolicy.TenantID;
            this.SubscriptionID  = newPolicy.SubscriptionID;
            this.PolicyID        = newPolicy.PolicyID;
            this.ParentID        = newPolicy.ParentID;
            this.ChangedBy       = changedBy.UserGuid;
            this.ChangedByFriendlyName = changedBy.UserName;
            this.Action          = action;
            // A null list is serialized as the text "null", not "[]".
            this.UsersAssigned   = JsonSerializer.Serialize(usersAssigned);
            this.UsersUnassigned = JsonSerializer.Serialize(usersUnassigned);

            // Compute field diffs between old and new
            List<NetworkPolicyFieldChange> fieldChanges = ComputeChanges(oldPolicy, newPolicy);
            this.Changes = JsonSerializer.Serialize(fieldChanges);
        }

        /// <summary>
        /// The entries come out in the order of the Compare calls: PolicyName, ParentID,
        /// RADIUSLocations, AssignToAllLicensedUsers. Only changes that show up in each value's
        /// ToString text are recorded.
        /// </summary>
        private static List<NetworkPolicyFieldChange> ComputeChanges(
            DBShieldNetworkProfile oldPolicy,
            DBShieldNetworkProfile newPolicy)
        {
            var changes = new List<NetworkPolicyFieldChange>();
            Compare("PolicyName",                 oldPolicy.PolicyName,                 newPolicy.PolicyName);
            Compare("ParentID",                   oldPolicy.ParentID,                   newPolicy.ParentID);
            Compare("RADIUSLocations",            oldPolicy.RADIUSLocations,            newPolicy.RADIUSLocations);
            Compare("AssignToAllLicensedUsers",   oldPolicy.AssignToAllLicensedUsers,   newPolicy.AssignToAllLicensedUsers);
            return changes;

            // The local function captures the changes list and appends to it. For example, a
            // PolicyName going from "A" to "B" adds ("PolicyName", "A", "B").
            void Compare<T>(string field, T oldVal, T newVal)
            {
                string oldStr = oldVal?.ToString();
                string newStr = newVal?.ToString();
                // Null on both sides counts as equal, while null against any text counts as a
                // change, with null stored for the missing side.
                if (oldStr != newStr)
                    changes.Add(new NetworkPolicyFieldChange(field, oldStr, newStr));
            }
        }
    }

    /// <summary>
    /// One entry of the serialized Changes array, holding a field name and its old and new values
    /// as text.
    /// </summary>
    public class NetworkPolicyFieldChange
    {
        [JsonPropertyName("Field")]
        public string Field { get; set; }

        [JsonPropertyName("OldValue")]
        public string OldValue { get; set; }

        [JsonPropertyName("NewValue")]
        public string NewValue { get; set; }

        [JsonConstructor]
        public NetworkPolicyFieldChange() { }

        public NetworkPolicyFieldChange(string field, string oldValue, string newValue)
        {
            Field    = field;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
