using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model representing service approval policies of either the AAD Group or Azure RBAC routine, or the payload to be stored for use within the 'sshApprovalPolicies' or  'eduroamApprovalPolicies' Azure Table Storage table. The PartitionKey is the tenant ID, as distinct policies must be stored against tenants to prevent a policy becoming shared and overwritten cross-tenant. The RowKey is the Azure Table Storage index (RowKey).
    /// </summary>
    public class DBApprovalPolicyModel
    {
        /// <summary>
        /// Unique identifier for the policy, populated at New Instance creation, the GUID can also populate this ID if not set to precreate on ServerModel creation, but on write to table to avoid unnecessary ID creation
        /// </summary>
        [Required]
        [Key]
        public string PolicyId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Policy name, as currently displayed within the policy approval portal In cases where the policy is the AAD Group or Azure RBAC approval policy, this will be the same as the parent containing the array of polices to evaluate to. If policy name is null, then the there will only be a blParentPolicy payload, where the policy is the super-policy that the Whitelist or Programmatic policies will be associated with.
        /// </summary>
        public string? PolicyName { get; set; }

        /// <summary>
        /// Parent policy ID, which is the PolicyId of the parent policy associated with the policy being evaluated.
        /// </summary>
        [Required]
        public string ParentPolicyId { get; set; }

        /// <summary>
        /// Payload for the default extension object ids for the associated policy, stored as a comma-separated string.
        /// </summary>
        public string? DefaultExtensions { get; set; }

        /// <summary>
        /// Maximum number of hours the user in scope for this policy can request a certificate for.
        /// </summary>
        [Required]
        public int MaxCertLength { get; set; }


        /// <summary>
        /// The tenant ID of the customer the policy belongs to.
        /// </summary>
        [Required]
        public string TenantId { get; set; }




        /// <summary>
        /// Initialises a new empty instance of the DBApprovalPolicyModel class.
        /// </summary>
        public DBApprovalPolicyModel()
        {

        }

        /// <summary>
        /// Initialises a new instance of the DBApprovalPolicyModel class by cloning an existing instance.
        /// </summary>
        /// <param name="previousPolicy">The DBApprovalPolicyModel to read values from (clone).</param>
        public DBApprovalPolicyModel(DBApprovalPolicyModel previousPolicy)
        {
            // This copies PolicyId too, so the clone replaces the same stored policy rather than
            // creating a new one.
            PolicyName = previousPolicy.PolicyName;
            DefaultExtensions = previousPolicy.DefaultExtensions;
            MaxCertLength = previousPolicy.MaxCertLength;
            ParentPolicyId = previousPolicy.ParentPolicyId;
            PolicyId = previousPolicy.PolicyId;
            TenantId = previousPolicy.TenantId;

        }

        /// <summary>
        /// Initialises a new instance of the DBApprovalPolicyModel class based on a blGroupApproval policy model, converting the extensions from a string array to a payload.
        /// Using the convention of seperating extensions by a comma.
        /// </summary>
        /// <param name="previousPolicy">The AADGroupApprovalPolicyModel to read values from (clone).</param>
        /// <param name="parentID">The ID of the parent blParentPolicy model.</param>
        /// <param name="teantId">The tenant ID of the customer the policy will tie up with.</param>
        public DBApprovalPolicyModel(AADGroupApprovalPolicyModel previousPolicy, string parentID, string teantId)
        {
            // The parent and tenant come from the arguments and not from the source model, which
            // ties the stored row to the tenant partition chosen by the caller.
            ParentPolicyId = parentID;
            PolicyId = previousPolicy.PolicyId;
            PolicyName = previousPolicy.PolicyName;
            // When the source has no extensions, DefaultExtensions stays null; an empty array
            // would instead be stored as an empty string.
            if (previousPolicy.DefaultExtensions != null)
            {
                // Extensions are joined with commas; for example, {"a","b"} becomes "a,b". This
                // assumes no single value contains a comma.
                DefaultExtensions = string.Join(',', previousPolicy.DefaultExtensions);
            }

            MaxCertLength = previousPolicy.MaxCertLength;
            TenantId = teantId;


        }

        /// <summary>
        /// Initialises a new instance of the DBApprovalPolicyModel class based on a blAzureApproval policy model, converting the extensions from a string array to a payload.
        /// Using the convention of seperating extensions by a comma.
        /// </summary>
        /// <param name="previousPolicy">The AzureApprovalPolicyModel to read values from (clone).</param>
        /// <param name="parentID">The ID of the parent blParentPolicy model.</param>
        /// <param name="teantId">The tenant ID of the customer the policy will tie up with.</param>
        public DBApprovalPolicyModel(AzureApprovalPolicyModel previousPolicy, string parentID, string teantId)
        {
            // As in the group overload, the parent and tenant are supplied by the caller instead
            // of being read from the source.
            ParentPolicyId = parentID;
            PolicyId = previousPolicy.PolicyId;
            PolicyName = previousPolicy.PolicyName;
            // A null extension array leaves DefaultExtensions null rather than setting it to an
            // empty string.
            if (previousPolicy.DefaultExtensions != null)
            {
                DefaultExtensions = string.Join(',', previousPolicy.DefaultExtensions);
            }

            MaxCertLength = previousPolicy.MaxCertLength;
            TenantId = teantId;

        }

    }
}
