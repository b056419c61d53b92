using System.ComponentModel.DataAnnotations;
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model used to track a policy change request by given approval team
    /// </summary>

    public class DBAzApprovalPolicyChangeReqModel
    {
        /// <summary>
        /// Create Default objecta
        /// </summary>
        public DBAzApprovalPolicyChangeReqModel()
        {

        }
 
        /// <summary>
        /// Builds the difference between two versions of the same policy; the list fields hold only
        /// what was added or removed, not the full new state.
        /// </summary>
        public DBAzApprovalPolicyChangeReqModel(AzureApprovalPolicyModel oldPolicy, AzureApprovalPolicyModel newPolicy)
        {
            // Equals is called on the old policy's id, so a null id there throws instead of
            // reporting a mismatch.
            if (!oldPolicy.PolicyId.Equals(newPolicy.PolicyId))
            {
                throw new ArgumentException("Policy objects have to have same Policy Id");
            }

            PolicyId = oldPolicy.PolicyId;

            // NewPolicyName stays empty when the name is unchanged, so an empty value means "keep
            // the current name".
            if (!oldPolicy.PolicyName.Equals(newPolicy.PolicyName))
            {
                NewPolicyName = newPolicy.PolicyName;
                IsDifferent = true;
            }

            // Zero in NewMaxCertLength means "unchanged", so a policy cannot be moved to a length
            // of zero through this record.
            if (!oldPolicy.MaxCertLength.Equals(newPolicy.MaxCertLength) ) {
                IsDifferent = true;
                NewMaxCertLength = newPolicy.MaxCertLength;
            } else
            {
                NewMaxCertLength = 0;
            }


            // Requirement and approver lists are compared by ObjectId alone; an entry whose id
            // stays the same but whose other fields change is neither added nor removed. Each list
            // is scanned against the other, so the cost grows with the product of their sizes.
            NewAutoApprovalAADRequirenments = newPolicy.AutoApprovalAADRequirenments.Where(p => oldPolicy.AutoApprovalAADRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();
            RemmoveAutoApprovalAADRequirenments = oldPolicy.AutoApprovalAADRequirenments.Where(p => newPolicy.AutoApprovalAADRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();

            NewManualApprovalAADRequirenments = newPolicy.ManualApprovalAADRequirenments.Where(p => oldPolicy.ManualApprovalAADRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();
            RemmoveManualApprovalAADRequirenments = oldPolicy.ManualApprovalAADRequirenments.Where(p => newPolicy.ManualApprovalAADRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();

            
            NewAutoApprovalRBACRequirenments = newPolicy.AutoApprovalRBACRequirenments.Where(p => oldPolicy.AutoApprovalRBACRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();
            RemmoveAutoApprovalRBACRequirenments = oldPolicy.AutoApprovalRBACRequirenments.Where(p => newPolicy.AutoApprovalRBACRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();

            NewManualApprovalRBACRequirenments = newPolicy.ManualApprovalRBACRequirenments.Where(p => oldPolicy.ManualApprovalRBACRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();
            RemmoveManualApprovalRBACRequirenments = oldPolicy.ManualApprovalRBACRequirenments.Where(p => newPolicy.ManualApprovalRBACRequirenments.All(p2 => p2.ObjectId != p.ObjectId)).ToList();

            NewApprovers = newPolicy.Approvers.Where(p => oldPolicy.Approvers.All(p2 => p2.ObjectId != p.ObjectId)).ToList();
            RemmoveApprovers = oldPolicy.Approvers.Where(p => newPolicy.Approvers.All(p2 => p2.ObjectId != p.ObjectId)).ToList();

            // Principals and extensions use Equals instead of an id, so for principals the result
            // depends on how LinuxPrincipalModel defines equality.
            NewValidPrincipals = newPolicy.ValidPrincipals.Where(p => oldPolicy.ValidPrincipals.All(p2 => !p2.Equals(p))).ToList();
            RemmoveValidPrincipals = oldPolicy.ValidPrincipals.Where(p => newPolicy.ValidPrincipals.All(p2 => !p2.Equals(p))).ToList();

            NewDefaultExtensions = newPolicy.DefaultExtensions.Where(p => oldPolicy.DefaultExtensions.All(p2 => !p2.Equals(p))).ToList();
            RemmoveDefaultExtensions = oldPolicy.DefaultExtensions.Where(p => newPolicy.DefaultExtensions.All(p2 => !p2.Equals(p))).ToList();

            // IsDifferent is combined with its earlier value so that a name or length change set
            // above is not cleared here.
            IsDifferent = IsDifferent || NewAutoApprovalAADRequirenments.Count > 0 || RemmoveAutoApprovalAADRequirenments.Count > 0 || NewManualApprovalAADRequirenments.Count>0 || RemmoveManualApprovalAADRequirenments.Count>0;
            IsDifferent = IsDifferent || NewAutoApprovalRBACRequirenments.Count > 0 || RemmoveAutoApprovalRBACRequirenments.Count > 0 || NewManualApprovalRBACRequirenments.Count > 0 || RemmoveManualApprovalRBACRequirenments.Count > 0;
            IsDifferent = IsDifferent || NewApprovers.Count > 0 || RemmoveApprovers.Count > 0 || NewValidPrincipals.Count>0 || RemmoveValidPrincipals.Count>0;
            IsDifferent = IsDifferent || NewDefaultExtensions.Count > 0 || RemmoveDefaultExtensions.Count > 0;

        }
        /// <summary>
        /// New Policy Name
        /// </summary>
        public string NewPolicyName { get; set; } = string.Empty;

        /// <summary>
        /// New AAD requirements to carry out automatic approvals
        /// </summary>
        public List<AADObjectModel> NewAutoApprovalAADRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// New AAD requirements to carry out manual approvals
        /// </summary>
        public List<AADObjectModel> NewManualApprovalAADRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// New RBAC requirements to carry out automatic approvals
        /// </summary>
        public List<AADObjectModel> NewAutoApprovalRBACRequirenments { get; set; } = new List<AADObjectModel>();
        
        /// <summary>
        /// New RBAC requirements to carry out manual approvals
        /// </summary>
        public List<AADObjectModel> NewManualApprovalRBACRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// New AAD Objects that can approve the request
        /// </summary>
        public List<AADObjectModel> NewApprovers { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// New Valid Principals that can be logged in with
        /// </summary>
        public List<LinuxPrincipalModel> NewValidPrincipals { get; set; } = new List<LinuxPrincipalModel>();

        /// <summary>
        /// New default extensions
        /// </summary>
        public List<string> NewDefaultExtensions { get; set; } = new List<string>();

        /// <summary>
        /// AAD requirements that should be deleted to carry out automatic approvals
        /// </summary>
        public List<AADObjectModel> RemmoveAutoApprovalAADRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// AAD requirements tha should be deleted to carry out manual approvals
        /// </summary>
        public List<AADObjectModel> RemmoveManualApprovalAADRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// RBAC requirements that should be deleted to carry out automatic approvals
        /// </summary>
        public List<AADObjectModel> RemmoveAutoApprovalRBACRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// RBAC requirements that should be deleted to carry out manual approvals
        /// </summary>
        public List<AADObjectModel> RemmoveManualApprovalRBACRequirenments { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// AAD Objects that should be deleted from valid approvers
        /// </summary>
        public List<AADObjectModel> RemmoveApprovers { get; set; } = new List<AADObjectModel>();

        /// <summary>
        /// ValidPrincipals that should be removed from policy / defaults
        /// </summary>
        public List<LinuxPrincipalModel> RemmoveValidPrincipals { get; set; } = new List<LinuxPrincipalModel>();

        /// <summary>
        /// Remove Default Extensions from policy
        /// </summary>
        public List<string> RemmoveDefaultExtensions { get; set; } = new List<string>();

        /// <summary>
        /// True when the name, the length or any added or removed list differs between the two
        /// policies.
        /// </summary>
        public bool IsDifferent { get; set; }
        public string PolicyId { get; set; }
        /// <summary>
        /// Zero when the length is unchanged; otherwise it holds the new policy's value.
        /// </summary>
        public int NewMaxCertLength { get; set; }
    }
}
