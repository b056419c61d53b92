using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model used to track a policy change request by given approval team
    /// </summary>

    public class DBAzPolicyChangeRequestModel
    {
        /// <summary>
        /// Create Default objecta
        /// </summary>
        public DBAzPolicyChangeRequestModel()
        {

        }

        /// <summary>
        /// ID % PolicyId
        /// </summary>
        [Required]
        public string PolicyId { get; set; }

        /// <summary>
        /// ID % RequestId
        /// </summary>
        [Required]
        [Key]
        public string RequestId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// ID % ScopeID
        /// </summary>
        [Required]
        public string ScopeID { get; set; }

        /// <summary>
        /// Description of the Action
        /// </summary>
        [Required]
        public string ActionPerformed { get; set; }

        /// <summary>
        /// User that is requesting the change
        /// </summary>
        [Required]
        public string Requester { get; set; }

        /// <summary>
        /// OID of the requester
        /// </summary>
        public string? RequesterOid { get; set; }

        /// <summary>
        /// Tenant ID of the Tenant where Policy is logged
        /// </summary>
        [Required]
        public string TenantID { get; set; }

        /// <summary>
        /// Email where to send notifications about this policy
        /// </summary>
        public string? NotificationEmail { get; set; }

        /// <summary>
        /// New Name of the Policy if it changes
        /// </summary>
        public string NewPolicyName { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! New Public Key. Have to also change certificate type if the public key type is different
        /// </summary>
        public string NewCAPubKey { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! New Certificate Type (User/Host. Have to also change certificate if public key certificate type doesnt match new certificate type
        /// </summary>
        public string NewCertType { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! New Notification Email. By default, Notification Email is set not to change
        /// </summary>
        public string NewNotificationEmail { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! Test true/false, whether to automaically add/remove principals in Azure Custom Roles for Linux VM / VMSS Administrator Login / RBAC roles when providing new policy allowances
        /// </summary>
        public bool AutoAddPrincipalstoVMs { get; set; }

        /// <summary>
        /// Optional!! Seperate by , each objectId to add or remove. ObjectId of a user object or ObjectId of Security Group
        /// </summary>
        public string OwnersToAdd { get; set; } = string.Empty;       

        /// <summary>
        /// Optional!! Seperate by , each objectId to add orremove. ObjectId of a user object or ObjectId of Security Group
        /// </summary>
        public string OwnersToRemove { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! Seperate by , each scopeID (format: {tenantid};{subscriptionid}/resourceGroups/{GroupName} OR VirtualMachine Scale Set OR Virtual Machine) to add. Works only for ReadTagAndPrincipalAccess policy type
        /// </summary>
        public string PoliciesToAdd { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! Seperate by , each scopeID (format: {tenantid};{subscriptionid}/resourceGroups/{GroupName} OR VirtualMachine Scale Set OR Virtual Machine) to remove. Works only for ReadTagAndPrincipalAccess policy type
        /// </summary>
        public string PoliciesToRemove { get; set; } = string.Empty;

        /// <summary>
        /// Optional!! Seperate by TAG:VALUE}/resourceGroups/{GroupName} or resource groups or explicit virtual machine scale sets OR Virtual Machines (VM,VMSS)|TAG:VALUE}/resourceGroups/{GroupName} or resource groups or explicit virtual machine scale sets OR Virtual Machines (VM,VMSS) [so format is -> VM,VMSS|TAG:VALUE|VM,VMSSTAG:VALUE2). Works only for ReadTagAndPrincipalAccess policy type
        /// </summary>
        public string PoliciesToEdit { get; set; } = string.Empty;

        /// <summary>
        /// Approved or denied?
        /// </summary>
        public bool? Approved { get; set; }

        /// <summary>
        /// User that approved or denied the request
        /// </summary>
        public string? Approver { get; set; }

        /// <summary>
        /// Date request was approved or denied
        /// </summary>
        public DateTime? DateApproved { get; set; }

        /// <summary>
        /// Date the request was created
        /// </summary>
        [Required]
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

    }
}
