using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Azure Policy Model
    /// </summary>
    public class DBAzurePolicyModel
    {
        /// <summary>
        /// Create Default Object
        /// </summary>
        
        public DBAzurePolicyModel()
        {

        }

        /// <summary>
        /// Creat Object based off of Azure Policy received by Web Api
        /// </summary>
        public DBAzurePolicyModel(AzurePolicyModel azurePolicy, string tenantID)
        {
            // The policy keeps the id received from the Web Api, not the new Guid that the default
            // initializer would assign.
            PolicyId = azurePolicy.AzPolicyId;
            PolicyName = azurePolicy.PolicyName;
            NotificationEmail = azurePolicy.NotificationEmail;
            ScopeGuid = azurePolicy.ScopeGuid;
            // For a subscription scope the parent is the scope itself.
            if (azurePolicy.ScopeType.Equals("Subscription", StringComparison.InvariantCultureIgnoreCase))
            {
                ScopeParentGuid = azurePolicy.ScopeGuid;
            }
            else
            {
                // When the scope contains "/resourceGroups/" the parent is the part before it.
                // For example "sub1/resourceGroups/rg1" gives "sub1". Without it, as for tenant
                // scopes, the parent is the scope itself. The search is case sensitive.
                int resourceGroupIndex = azurePolicy.ScopeGuid.IndexOf("/resourceGroups/");
                ScopeParentGuid = resourceGroupIndex >= 0 ? azurePolicy.ScopeGuid.Substring(0, resourceGroupIndex) : azurePolicy.ScopeGuid;
            }
            ScopeType = azurePolicy.ScopeType;
            CAPublicKey = azurePolicy.CAPublicKey;
            CertificateType = azurePolicy.CertificateType;
            AutoAddPrincipalstoVMs = azurePolicy.AutoAddPrincipalstoVMs;
            TenantId = tenantID;
            SubscriptionID = azurePolicy.SubscriptionID;
        }

        /// <summary>
        /// Id of the policy
        /// </summary>
        [Key]
        [Required]
        public string PolicyId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Required!! Specify the name of the Policy you want to display
        /// </summary>
        [Required]
        public string PolicyName { get; set; }

        /// <summary>
        /// Required!!Specify the email that will be used for notification of this policy
        /// We will only notify this email if any of the following users are using this policy
        /// </summary>
        [EmailAddress(ErrorMessage = "Please enter a valid email address")]
        [Required]
        public string NotificationEmail { get; set; }

        /// <summary>
        /// Guid id of the scope in question. Either tenant\resourcegroup guid, virtual machine/ virtualMachineScaleSets guid
        /// </summary>
        [Required]
        public string ScopeGuid { get; set; }

        /// <summary>
        /// Scope Type DefaultTenant, Tenant, Subscription, ResourceGroup, Virtual Machine or Virtual Machine Scale Set (MUST match exactly!!)
        /// </summary>
        public string ScopeType { get; set; }

        /// <summary>
        /// The resource group under which we are creating this sshcert policy
        /// </summary>
        public string ScopeParentGuid { get; set; }

        /// <summary>
        /// Public Key that will be added to the principal
        /// </summary>
        public string? CAPublicKey { get; set; }

        /// <summary>
        /// Specify if CertificateType is user or host (MUST match exactly!)
        /// </summary>
        public string? CertificateType { get; set; }

        /// <summary>
        /// Optional!! Test true/false, whether to automaically add/remove principals in Azure Custom Roles for Linux VM / VMSS Administrator Login / RBAC roles when providing new policy allowances
        /// </summary>
        public bool AutoAddPrincipalstoVMs { get; set; }

        /// <summary>
        /// Required!! Tenant id in which the Policy is being created
        /// </summary>
        [Required]
        public string TenantId { get; set; }

        /// <summary>
        /// Required!! Subscription ID of the scope
        /// </summary>
        [Required]
        public string SubscriptionID { get; set; }
    }

}
