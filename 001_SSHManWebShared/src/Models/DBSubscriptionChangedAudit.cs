/*
 * Builds audit records for subscription changes. Each record holds who made the change, whether it
 * was approved, the action name, and JSON strings listing changed fields and added or removed
 * owners and licensed users. Each constructor fits one kind of change. The actor comes either from
 * an admin request, whose Requester fills both ChangedBy fields, or from user claims. Where both
 * old and new subscriptions are given, ComputeChanges compares a fixed set of fields and the
 * resulting SubscriptionFieldChange list is serialized into Changes. The list fields default to
 * "[]" when not supplied.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBSubscriptionChangedAuditModel
    {
        /// <summary>
        /// NotMapped keeps EventID out of the database mapping while it still carries a JSON name
        /// for serialization; it defaults to 1.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 1;

        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("Approved")]
        public bool Approved { get; set; }

        [JsonPropertyName("ChangedBy")]
        public string ChangedBy { get; set; }

        [JsonPropertyName("ChangedByFriendlyName")]
        public string ChangedByFriendlyName { get; set; }

        [JsonPropertyName("Action")]
        public string Action { get; set; }

        /// <summary>
        /// Changes holds a serialized list of SubscriptionFieldChange objects; the four owner and
        /// user fields hold serialized AADObjectModel lists.
        /// </summary>
        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = "[]";

        [JsonPropertyName("OwnersAdded")]
        public string OwnersAdded { get; set; } = "[]";

        [JsonPropertyName("OwnersRemoved")]
        public string OwnersRemoved { get; set; } = "[]";

        [JsonPropertyName("LicensedUsersAdded")]
        public string LicensedUsersAdded { get; set; } = "[]";

        [JsonPropertyName("LicensedUsersRemoved")]
        public string LicensedUsersRemoved { get; set; } = "[]";

        [JsonConstructor]
        public DBSubscriptionChangedAuditModel()
        {
        }

        /// <summary>
        /// Delete records carry no field diff, so Changes stays "[]"; Approved is set to true
        /// without a parameter.
        /// </summary>
        public DBSubscriptionChangedAuditModel(DBShieldSubModel subscription, DBAdminRequestModel deleteRequest)
        {
            SubscriptionID = subscription.SubscriptionID!;
            TenantID = subscription.TenantID!;
            Approved = true;
            ChangedBy = deleteRequest.Requester;
            ChangedByFriendlyName = deleteRequest.Requester;
            Action = "Delete";
        }

        /// <summary>
        /// SubscriptionID and TenantID come from the old subscription and are not part of the
        /// comparison; Approved is fixed to true.
        /// </summary>
        public DBSubscriptionChangedAuditModel(DBShieldSubModel oldSubscription, DBShieldSubModel newSubscription, DBAdminRequestModel request, string action)
        {
            SubscriptionID = oldSubscription.SubscriptionID!;
            TenantID = oldSubscription.TenantID!;
            Approved = true;
            ChangedBy = request.Requester;
            ChangedByFriendlyName = request.Requester;
            Changes = JsonSerializer.Serialize(ComputeChanges(oldSubscription, newSubscription));
            Action = action;
        }

        /// <summary>
        /// Records a change without a field diff, so Changes and all four user lists stay "[]".
        /// </summary>
        public DBSubscriptionChangedAuditModel(DBShieldSubModel subscription, UserInfoFromClaimsModel changedBy, bool approved, string action)
        {
            SubscriptionID = subscription.SubscriptionID!;
            TenantID = subscription.TenantID!;
            Approved = approved;
            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            Action = action;
        }

        /// <summary>
        /// The owner and licensed-user lists are serialized as given; a null list serializes to the
        /// JSON text null rather than "[]".
        /// </summary>
        public DBSubscriptionChangedAuditModel(DBShieldSubModel oldSubscription, UserInfoFromClaimsModel changedBy, DBShieldSubModel newSub, List<AADObjectModel> removedOwners, List<AADObjectModel> removedLicensedUsers, List<AADObjectModel> addedOwners, List<AADObjectModel> addedLicensedUsers, bool approved, string action)
        {
            SubscriptionID = oldSubscription.SubscriptionID!;
            TenantID = oldSubscription.TenantID!;
            Approved = approved;
            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            OwnersAdded = JsonSerializer.Serialize(addedOwners);
            OwnersRemoved = JsonSerializer.Serialize(removedOwners);
            LicensedUsersAdded = JsonSerializer.Serialize(addedLicensedUsers);
            LicensedUsersRemoved = JsonSerializer.Serialize(removedLicensedUsers);
            var changes = ComputeChanges(oldSubscription, newSub);
            Changes = JsonSerializer.Serialize(changes);
            Action = action;
        }

        /// <summary>
        /// Like the previous overload but without owner lists, so OwnersAdded and OwnersRemoved
        /// keep "[]". The argument order differs: added licensed users come before removed ones.
        /// </summary>
        public DBSubscriptionChangedAuditModel(DBShieldSubModel oldSubscription, DBShieldSubModel newSubscription, UserInfoFromClaimsModel changedBy, List<AADObjectModel> addedLicensedUsers, List<AADObjectModel> removedLicensedUsers, bool approved, string action)
        {
            SubscriptionID = oldSubscription.SubscriptionID!;
            TenantID = oldSubscription.TenantID!;
            Approved = approved;
            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            LicensedUsersAdded = JsonSerializer.Serialize(addedLicensedUsers);
            LicensedUsersRemoved = JsonSerializer.Serialize(removedLicensedUsers);
            var changes = ComputeChanges(oldSubscription, newSubscription);
            Changes = JsonSerializer.Serialize(changes);
            Action = action;
        }

        /// <summary>
        /// Compares values by their ToString text, so two nulls match, while null against an empty
        /// string counts as a change, recorded with a null old value and "" as the new value.
        /// Booleans appear as "True" or "False": Active going from true to false gives Field
        /// "Active", OldValue "True", NewValue "False". Fields are checked and listed in the fixed
        /// order below; SubscriptionID, TenantID and BillingBlockedDate are not compared.
        /// </summary>
        private static List<SubscriptionFieldChange> ComputeChanges(
            DBShieldSubModel oldSub, DBShieldSubModel newSub)
        {
            var changes = new List<SubscriptionFieldChange>();

            void chk<T>(string field, T oldVal, T newVal)
            {
                var oldStr = oldVal?.ToString();
                var newStr = newVal?.ToString();
                // String inequality is ordinal, so a change only in letter case, such as in
                // NotificationEmail, is still recorded.
                if (oldStr != newStr)
                    changes.Add(new SubscriptionFieldChange(field, oldStr, newStr));
            }

            chk("FriendlyName",         oldSub.FriendlyName,         newSub.FriendlyName);
            chk("NotificationEmail",    oldSub.NotificationEmail,    newSub.NotificationEmail);
            chk("PlanID",               oldSub.PlanID,               newSub.PlanID);
            chk("Active",               oldSub.Active,               newSub.Active);
            chk("Deleted",              oldSub.Deleted,              newSub.Deleted);
            chk("BlockAuthentication",  oldSub.BlockAuthentication,  newSub.BlockAuthentication);
            chk("BillingBlocked",       oldSub.BillingBlocked,       newSub.BillingBlocked);
            chk("SupportPlan",          oldSub.SupportPlan,          newSub.SupportPlan);
            chk("FullTenantLicense",    oldSub.FullTenantLicense,    newSub.FullTenantLicense);
            chk("SIEMConnected",        oldSub.SIEMConnected,        newSub.SIEMConnected);
            chk("SIEMType",             oldSub.SIEMType,             newSub.SIEMType);
            chk("SIEMURL",              oldSub.SIEMURL,              newSub.SIEMURL);
            chk("SIEMID",               oldSub.SIEMID,               newSub.SIEMID);
            chk("SIEMKeyLocation",      oldSub.SIEMKeyLocation,      newSub.SIEMKeyLocation);
            chk("SIEMTopic",            oldSub.SIEMTopic,            newSub.SIEMTopic);
            chk("MSPManaged",           oldSub.MSPManaged,           newSub.MSPManaged);
            chk("MSPTenantID",          oldSub.MSPTenantID,          newSub.MSPTenantID);

            return changes;
        }
    }

    /// <summary>
    /// One changed field with its old and new values as text; JsonConstructor marks the
    /// parameterless constructor for deserialization, which leaves all three values null until set.
    /// </summary>
    public class SubscriptionFieldChange
    {
        [JsonConstructor]
        public SubscriptionFieldChange() { }

        public SubscriptionFieldChange(string field, string? oldValue, string? newValue)
        {
            Field    = field;
            OldValue = oldValue;
            NewValue = newValue;
        }

        [JsonPropertyName("Field")]    public string? Field    { get; set; }
        [JsonPropertyName("OldValue")] public string? OldValue { get; set; }
        [JsonPropertyName("NewValue")] public string? NewValue { get; set; }
    }
}
