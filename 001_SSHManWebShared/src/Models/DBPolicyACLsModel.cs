/*
 * Maps a directory object onto a policy's access-control row. The row is tagged with its tenant,
 * ACL type, parent and grandparent policy IDs, policy type and, optionally, a scope.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBPolicyACLsModel
    {
        public DBPolicyACLsModel()
        {

        }
        /// <summary>
        /// Throws if the object is null or lacks ObjectId or ObjectType. FriendlyName is not
        /// checked and may be null, which matches the missing Required attribute on
        /// ObjectFriendlyName.
        /// </summary>
        public DBPolicyACLsModel(AADObjectModel aadobject, string tenantID, string aclType, string parentID, string grandParentID, string policyType)
        {
            if (aadobject == null || (String.IsNullOrWhiteSpace(aadobject.ObjectId) || String.IsNullOrWhiteSpace(aadobject.ObjectType)))
            {
                throw new ArgumentNullException("AAD object cannot be null or be missing objectID or objectType for enterning into DB");
            }

            this.ObjectId = aadobject.ObjectId;
            this.ObjectType = aadobject.ObjectType;
            this.ObjectFriendlyName = aadobject.FriendlyName;
            this.TenantId = tenantID;
            this.ACLType = aclType;
            this.ParentPolicyID = parentID;
            this.PolicyType = policyType;
            this.GrandparentPolicyID = grandParentID;
        }

        /// <summary>
        /// The same as the six-argument overload, with the same validation, but it also sets
        /// ScopeID.
        /// </summary>
        public DBPolicyACLsModel(AADObjectModel aadobject, string tenantID, string aclType, string parentID, string grandParentID, string policyType, string scopeID)
        {
            if (aadobject == null || (String.IsNullOrWhiteSpace(aadobject.ObjectId) || String.IsNullOrWhiteSpace(aadobject.ObjectType)))
            {
                throw new ArgumentNullException("AAD object cannot be null or be missing objectID or objectType for enterning into DB");
            }

            this.ObjectId = aadobject.ObjectId;
            this.ObjectType = aadobject.ObjectType;
            this.ObjectFriendlyName = aadobject.FriendlyName;
            this.TenantId = tenantID;
            this.ACLType = aclType;
            this.ParentPolicyID = parentID;
            this.PolicyType = policyType;
            this.GrandparentPolicyID = grandParentID;
            this.ScopeID = scopeID;
        }

        /// <summary>
        /// A new GUID is generated for every instance, including ones built by the parameterless
        /// constructor, unless it is assigned afterwards.
        /// </summary>
        [Key]
        [Required]
        public string AccessPolicyID { get; set; } = Guid.NewGuid().ToString();

        [Required]
        public string ObjectId { get; set; }
        public string ObjectFriendlyName { get; set; }

        [Required]
        public string ObjectType { get; set; }

        [Required]
        public string TenantId { get; set; }

        [Required]
        public string ACLType { get; set; }

        [Required]
        public string ParentPolicyID { get; set; }

        [Required]
        public string GrandparentPolicyID { get; set; }

        [Required]
        public string PolicyType { get; set; }

        /// <summary>
        /// Left null by the six-argument constructor.
        /// </summary>
        public string ScopeID { get; set; }
    }
}
