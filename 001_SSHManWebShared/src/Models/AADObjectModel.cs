/*
 * Carries one directory object's ID, display name and type. It can be built empty, from raw
 * values, as a copy of another instance, or from a billing owner row. The copy and billing-owner
 * constructors both chain into the three-argument one.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A directory object (user, group, service principal or RBAC role) that is granted access.
    /// </summary>
    public class AADObjectModel
    {
        public AADObjectModel() { }

        /// <summary>
        /// FriendlyName is left null by this overload.
        /// </summary>
        public AADObjectModel(string objectId, string objectType)
        {
            ObjectId = objectId;
            ObjectType = objectType;
        }

        public AADObjectModel(string objectId, string friendlyName, string objectType)
        {
            ObjectId = objectId;
            FriendlyName = friendlyName;
            ObjectType = objectType;
        }

        /// <summary>
        /// Strings are immutable, so the copy is independent of the source. A null other throws
        /// before the chained constructor runs.
        /// </summary>
        public AADObjectModel(AADObjectModel other)
            : this(other.ObjectId, other.FriendlyName, other.ObjectType) { }

        /// <summary>
        /// Maps ObjectID, ObjectFriendlyName and ObjectType, in that order. A null billingOwner
        /// throws.
        /// </summary>
        public AADObjectModel(DBBillingOwners billingOwner)
            : this(billingOwner.ObjectID, billingOwner.ObjectFriendlyName, billingOwner.ObjectType) { }

        [JsonPropertyName("ObjectId")]
        public string ObjectId { get; set; }

        [JsonPropertyName("FriendlyName")]
        public string FriendlyName { get; set; }

        [JsonPropertyName("ObjectType")]
        public string ObjectType { get; set; }
    }
}
