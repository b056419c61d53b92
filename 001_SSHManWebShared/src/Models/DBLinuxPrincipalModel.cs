/*
 * Stores one Linux principal entry tied to a tenant and to a parent and grandparent policy. The
 * copying constructor carries an existing principal's own settings into that policy context.
 */
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    public class DBLinuxPrincipalModel
    {
        /// <summary>
        /// Each instance gets a fresh GUID string, including one built by the copying constructor,
        /// which never copies an Id.
        /// </summary>
        [Required]
        [Key]
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public DBLinuxPrincipalModel()
        {
        }

        /// <summary>
        /// Copies only PrincipalName, Notes and Sudo from previousPrincipal; tenant, both policy
        /// IDs and the policy type come from the parameters.
        /// </summary>
        public DBLinuxPrincipalModel(LinuxPrincipalModel previousPrincipal,
            string tenandID,
            string parentID,
            string grandParentID,
            string policyType)
        {
            PrincipalName = previousPrincipal.PrincipalName;
            Notes = previousPrincipal.Notes;
            Sudo = previousPrincipal.Sudo;
            ParentPolicyId = parentID;
            PolicyType = policyType;
            TenantId = tenandID;
            GrandparentPolicyID = grandParentID;
        }

        [Required]
        public string PrincipalName { get; set; }

        public string? Notes { get; set; }

        public bool Sudo { get; set; } = false;

        [Required]
        public string ParentPolicyId { get; set; }

        [Required]
        public string TenantId { get; set; }

        [Required]
        public string GrandparentPolicyID { get; set; }

        [Required]
        public string PolicyType { get; set; }
    }
}
