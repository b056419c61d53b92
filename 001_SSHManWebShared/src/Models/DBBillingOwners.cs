using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Subscription Information Model - ID, Users, Success Email and ABandoneded email
    /// </summary>
    public class DBBillingOwners
    {
        /// <summary>
        /// Create Deafult Object
        /// </summary>

        public DBBillingOwners()
        {

        }

        /// <summary>
        /// Creates DBBillingOwners Based off of Saas Subscription
        /// </summary>
        /// <param name="saaSSub"></param>
        public DBBillingOwners(SaaSSubSubscription saaSSub)
        {
            // A marketplace purchaser is always recorded as a User, using its email as the
            // friendly name.
            SubscriptionID = saaSSub.id;
            ObjectID = saaSSub.purchaser.objectId;
            ObjectFriendlyName = saaSSub.purchaser.emailId;
            ObjectType = "User";
        }

        /// <summary>
        /// Creates DBBillingOwners Based off of AADObject
        /// </summary>
        /// <param name="aadObj"></param>
        /// <param name="subscriptionID"></param>
        public DBBillingOwners(AADObjectModel aadObj, string subscriptionID)
        {
            // ObjectType is copied as given, so the source must already use User or Group.
            ObjectID = aadObj.ObjectId;
            ObjectFriendlyName = aadObj.FriendlyName;
            ObjectType = aadObj.ObjectType;
            SubscriptionID = subscriptionID;
        }


        /// <summary>
        /// ID of Subscription
        /// </summary>
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        /// <summary>
        /// Owner ID used for database id purposes
        /// </summary>
        [Required]
        [JsonPropertyName("OwnerID")]
        [Key]
        public string OwnerID { get; set; } = Guid.NewGuid().ToString();


        /// <summary>
        /// Object ID of User OR Security Group that is allowed to work on this subscription
        /// </summary>
        [Required]
        [JsonPropertyName("ObjectID")]
        public string ObjectID { get; set; }

    
        /// <summary>
        /// Object Friendly Name of User OR Security Group that is allowed to work on this subscription
        /// </summary>
        [JsonPropertyName("ObjectFriendlyName")]
        public string ObjectFriendlyName { get; set; }

        /// <summary>
        /// Object Type of User OR Security Group that is allowed to work on this subscription
        /// MUST BE User or Group!!
        /// </summary>
        [Required]
        [JsonPropertyName("ObjectType")]
        public string ObjectType { get; set; }

        /// <summary>
        /// Overriden equals method!
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object? obj)
        {
            // The exact-type check makes a subclass instance never equal to this class.
            if ((obj == null) || GetType() != obj.GetType())
            {
                return false;
            }

            DBBillingOwners d = (DBBillingOwners)obj;
            // Two owners are equal when the object and subscription match, whatever their OwnerID.
            // A null ObjectID or SubscriptionID on this side throws.
            return (ObjectID.Equals(d.ObjectID) && SubscriptionID.Equals(d.SubscriptionID));
        }

        /// <summary>
        /// Hashes the object and subscription that Equals compares.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(ObjectID, SubscriptionID);

    }
}
