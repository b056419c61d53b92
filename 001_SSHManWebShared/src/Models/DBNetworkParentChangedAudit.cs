/*
 * Audit record for a network sub-parent change. It compares a fixed set of
 * certificate-infrastructure and setup fields between the old and new rows, appends any
 * caller-supplied entries and serializes the list to Changes. There is no snapshot kind: both rows
 * must exist, and only fields whose text differs are logged. NetworkProfileFieldChange is the
 * entry type written into that list.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBNetworkParentChangedAuditModel
    {

        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string? TenantID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string? ProfileID { get; set; }

        [JsonPropertyName("ChangedBy")]
        public string? ChangedBy { get; set; }

        [JsonPropertyName("ChangedByFriendlyName")]
        public string? ChangedByFriendlyName { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        /// <summary>
        /// Not mapped by EF but still written to JSON; every record of this type starts with
        /// EventID 2.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 2;

        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = "[]";

        [JsonConstructor]
        public DBNetworkParentChangedAuditModel()
        {
        }

        /// <summary>
        /// Passes null for relatedChanges, so only the row comparison is recorded.
        /// </summary>
        public DBNetworkParentChangedAuditModel(
    DBShieldNetworkSubParent oldSubParent,
    DBShieldNetworkSubParent newSubParent,
    UserInfoFromClaimsModel changedBy,
    string action)
            : this(oldSubParent, newSubParent, changedBy, action, null)
        {
        }

        /// <summary>
        /// Some changes to a network profile can't be observed from the profile row itself. Pass those extra differences
        /// through <paramref name="relatedChanges"/> to fold them into this same audit record.
        /// </summary>
        public DBNetworkParentChangedAuditModel(
            DBShieldNetworkSubParent oldSubParent,
            DBShieldNetworkSubParent newSubParent,
            UserInfoFromClaimsModel changedBy,
            string action,
            List<NetworkProfileFieldChange>? relatedChanges)
        {
            // Identifiers come only from the old row, so oldSubParent must not be null;
            // newSubParent is likewise dereferenced in ComputeChanges.
            TenantID = oldSubParent.TenantID;
            SubscriptionID = oldSubParent.SubscriptionID;
            ProfileID = oldSubParent.ProfileID;

            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            Action = action;

            // Row entries come first and related entries after them; with no differences and no
            // related entries, Changes becomes "[]".
            var changes = ComputeChanges(oldSubParent, newSubParent);
            if (relatedChanges != null)
            {
                changes.AddRange(relatedChanges);
            }
            Changes = JsonSerializer.Serialize(changes);
        }

        /// <summary>
        /// Delta between the two row versions. Only the cert-infra and onboarding-wizard fields are checked for actual
        /// deltas - not the full row.
        /// </summary>
        private static List<NetworkProfileFieldChange> ComputeChanges(DBShieldNetworkSubParent oldSubParent, DBShieldNetworkSubParent newSubParent)
        {
            // Only these 10 fields are compared; a change to any other column of the row produces
            // no entry.
            var changes = new List<NetworkProfileFieldChange>();

            AddChange("EZCAUrl", oldSubParent.EZCAUrl, newSubParent.EZCAUrl);

            AddChange("ParentCAID", oldSubParent.ParentCAID, newSubParent.ParentCAID);
            AddChange("IssuingCAID", oldSubParent.IssuingCAID, newSubParent.IssuingCAID);
            AddChange("CALocation", oldSubParent.CALocation, newSubParent.CALocation);
            AddChange("ExternalRootCA", oldSubParent.ExternalRootCA, newSubParent.ExternalRootCA);

            AddChange("OnPremInfra", oldSubParent.OnPremInfra, newSubParent.OnPremInfra);
            AddChange("OnPremWindowsHello", oldSubParent.OnPremWindowsHello, newSubParent.OnPremWindowsHello);

            AddChange("FinishedSetup", oldSubParent.FinishedSetup, newSubParent.FinishedSetup);
            AddChange("MdmStepConfigured", oldSubParent.MdmStepConfigured, newSubParent.MdmStepConfigured);
            AddChange("Deleted", oldSubParent.Deleted, newSubParent.Deleted);

            return changes;

            // Compares ToString text, so null matches only null and bools appear as "True" or
            // "False". Example: Deleted false to true adds ("Deleted", "False", "True"); equal
            // values add nothing.
            void AddChange<T>(string field, T? oldVal, T? newVal)
            {
                var oldStr = oldVal?.ToString();
                var newStr = newVal?.ToString();
                if (oldStr != newStr)
                {
                    changes.Add(new NetworkProfileFieldChange(field, oldStr, newStr));
                }
            }
        }
    }

    /// <summary>
    /// One entry in Changes: a field name with its before and after text, where null means no value
    /// on that side.
    /// </summary>
    public class NetworkProfileFieldChange
    {
        /// <summary>
        /// Parameterless constructor used when the Changes JSON is read back into entries.
        /// </summary>
        [JsonConstructor]
        public NetworkProfileFieldChange()
        {
        }

        public NetworkProfileFieldChange(string field, string? oldValue, string? newValue)
        {
            Field = field;
            OldValue = oldValue;
            NewValue = newValue;
        }

        [JsonPropertyName("Field")]
        public string Field { get; set; }

        [JsonPropertyName("OldValue")]
        public string? OldValue { get; set; }

        [JsonPropertyName("NewValue")]
        public string? NewValue { get; set; }
    }
}
