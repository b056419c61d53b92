/*
 * Holds one Azure approval policy: its approval requirement lists, approvers, valid Linux
 * principals, default extensions and maximum certificate length. It can be built empty, from a
 * stored DBApprovalPolicyModel, or as a copy of another policy whose lists are new, so adding to
 * or removing from the copy's lists leaves the original's lists as they were.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AzureApprovalPolicyModel
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string, and both non-empty constructors replace it
        /// with the source's ID.
        /// </summary>
        [Required]
        [Key]
        [JsonPropertyName("PolicyId")]
        public string PolicyId { get; set; } = Guid.NewGuid().ToString();
        [JsonPropertyName("AutoApprovalRBACRequirenments")]
        public List<AADObjectModel> AutoApprovalRBACRequirenments { get; set; } = [];
        [JsonPropertyName("AutoApprovalAADRequirenments")]
        public List<AADObjectModel> AutoApprovalAADRequirenments { get; set; } = [];
        [JsonPropertyName("ManualApprovalRBACRequirenments")]
        public List<AADObjectModel> ManualApprovalRBACRequirenments { get; set; } = [];
        [JsonPropertyName("ManualApprovalAADRequirenments")]
        public List<AADObjectModel> ManualApprovalAADRequirenments { get; set; } = [];
        [JsonPropertyName("Approvers")]
        public List<AADObjectModel> Approvers { get; set; } = [];
        [JsonPropertyName("ValidPrincipals")]
        public List<LinuxPrincipalModel> ValidPrincipals { get; set; } = [];
        [JsonPropertyName("PolicyName")]
        public string? PolicyName { get; set; }
        [JsonPropertyName("DefaultExtensions")]
        public List<string> DefaultExtensions { get; set; } = [];
        /// <summary>
        /// Validation accepts 1 to 168 inclusive; the constructors copy the value without checking
        /// it.
        /// </summary>
        [Required]
        [JsonPropertyName("MaxCertLength")]
        [Range(1, 168, ErrorMessage = "Please enter a value from 1 to 168 hours")]
        public int MaxCertLength { get; set; }

        public AzureApprovalPolicyModel() { }
        /// <summary>
        /// Only the ID, name, extensions and length come from the stored policy, so the
        /// requirement, approver and principal lists stay empty. Extensions are split on commas
        /// without trimming, so "a, b" yields "a" and " b", and an empty string yields one empty
        /// entry.
        /// </summary>
        public AzureApprovalPolicyModel(DBApprovalPolicyModel dbPolicy)
        {
            PolicyId = dbPolicy.PolicyId;
            PolicyName = dbPolicy.PolicyName;
            if (dbPolicy.DefaultExtensions is not null)
            {
                DefaultExtensions = [.. dbPolicy.DefaultExtensions.Split(',')];
            }
            MaxCertLength = dbPolicy.MaxCertLength;
        }
        /// <summary>
        /// Spreads each list into a new list that holds the same elements, while each valid
        /// principal is passed through LinuxPrincipalModel's copying constructor.
        /// </summary>
        public AzureApprovalPolicyModel(AzureApprovalPolicyModel previousPolicy)
        {
            PolicyId = previousPolicy.PolicyId;
            PolicyName = previousPolicy.PolicyName;
            AutoApprovalRBACRequirenments = [.. previousPolicy.AutoApprovalRBACRequirenments];
            AutoApprovalAADRequirenments = [.. previousPolicy.AutoApprovalAADRequirenments];
            ManualApprovalRBACRequirenments = [.. previousPolicy.ManualApprovalRBACRequirenments];
            ManualApprovalAADRequirenments = [.. previousPolicy.ManualApprovalAADRequirenments];
            Approvers = [.. previousPolicy.Approvers];
            ValidPrincipals = [.. previousPolicy.ValidPrincipals.Select(v => new LinuxPrincipalModel(v))];
            DefaultExtensions = [.. previousPolicy.DefaultExtensions];
            MaxCertLength = previousPolicy.MaxCertLength;
        }
    }
}
