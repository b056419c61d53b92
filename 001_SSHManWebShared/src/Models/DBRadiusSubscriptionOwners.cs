/*
 * Records that a directory object holds a permission level on a RADIUS subscription. Its
 * subscription and tenant IDs are copied from the subscription info.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBRADIUSSubscriptionOwners
    {
        public DBRADIUSSubscriptionOwners() { }
        /// <summary>
        /// subscription and owner must be non-null. The aclType string is stored unchanged as
        /// PermissionLevel.
        /// </summary>
        public DBRADIUSSubscriptionOwners(DBSubscriptionInfo subscription, AADObjectModel owner, string aclType)
        {
            this.SubscriptionId = subscription.SubscriptionId;
            this.TenantId = subscription.TenantId;
            this.DisplayName = owner.FriendlyName;
            this.ObjectId = owner.ObjectId;
            this.ObjectType = owner.ObjectType;
            this.PermissionLevel = aclType;
        }

        /// <summary>
        /// The IDs and display name are limited to 128 characters, and the object and permission
        /// fields to 50.
        /// </summary>
        [MaxLength(128)]
        [JsonPropertyName("SubscriptionId")]
        public string SubscriptionId { get; set; }

        [MaxLength(128)]
        [JsonPropertyName("TenantId")]
        public string TenantId { get; set; }

        [MaxLength(128)]
        [JsonPropertyName("DisplayName")]
        public string DisplayName { get; set; }

        [MaxLength(50)]
        [JsonPropertyName("ObjectId")]
        public string ObjectId { get; set; }

        [MaxLength(50)]
        [JsonPropertyName("ObjectType")]
        public string ObjectType { get; set; }

        [MaxLength(50)]
        [JsonPropertyName("PermissionLevel")]
        public string PermissionLevel { get; set; }
    }
}
