/*
 * Holds one SSH policy for an Azure scope, with fixed JSON names and data-annotation validation.
 * Every constructor starts from the initializers, so each instance has a new GUID id and empty
 * lists until a constructor replaces them. The copy constructor reuses the source's Owners and
 * Endpoints lists, so an edit to either list shows in both instances, but it builds a new approval
 * policy list. The summary constructor leaves all three lists empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models {


    public class AzurePolicyModel {

        /// <summary>
        /// Copy constructors overwrite this generated id with the source's id, so a copy keeps the
        /// same identity as its source.
        /// </summary>
        [Key]
        [Required]
        [JsonPropertyName("AzPolicyId")]
        public string AzPolicyId { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("Owners")]
        public List<AADObjectModel> Owners { get; set; } = new List<AADObjectModel>();
        [JsonPropertyName("Endpoints")]
        public List<DBEndpointModel> Endpoints { get; set; } = new List<DBEndpointModel>();
        [JsonPropertyName("ApprovalPolicies")]
        public List<AzureApprovalPolicyModel> ApprovalPolicies { get; set; } = new List<AzureApprovalPolicyModel>();

        public AzurePolicyModel() { }

        /// <summary>
        /// Adds two owner entries, labelled Owner and Contributor with kind RBAC ACL, to the list
        /// the initializer just created; Endpoints and ApprovalPolicies stay empty.
        /// </summary>
        public AzurePolicyModel(bool addstuff) {
            this.Owners.Add(new AADObjectModel(
                "/providers/Microsoft.Authorization/roleDefinitions/8e3af657-a8ff-443c-a75c-2fe8c4bcb635",
                "Owner",
                "RBAC ACL"
                ));
            this.Owners.Add(new AADObjectModel(
                "/providers/Microsoft.Authorization/roleDefinitions/b24988ac-6180-42a0-ab88-20f7382dd24c",
                "Contributor",
                "RBAC ACL"
                ));
        }

        /// <summary>
        /// A null previousPolicy throws NullReferenceException on the first read.
        /// </summary>
        public AzurePolicyModel(AzurePolicyModel previousPolicy) {
            this.AzPolicyId = previousPolicy.AzPolicyId;
            this.PolicyName = previousPolicy.PolicyName;
            this.Endpoints = previousPolicy.Endpoints;
            this.NotificationEmail = previousPolicy.NotificationEmail;
            this.Owners = previousPolicy.Owners;
            this.ScopeType = previousPolicy.ScopeType;
            this.ScopeGuid = previousPolicy.ScopeGuid;
            // Builds a new list with each entry passed through AzureApprovalPolicyModel's copy
            // constructor; a null source list throws ArgumentNullException from Select.
            this.ApprovalPolicies = previousPolicy.ApprovalPolicies.Select(v => new AzureApprovalPolicyModel(v)).ToList();
            this.CAPublicKey = previousPolicy.CAPublicKey;
            this.CertificateType = previousPolicy.CertificateType;
            this.AutoAddPrincipalstoVMs = previousPolicy.AutoAddPrincipalstoVMs;
            this.IsOwner = previousPolicy.IsOwner;
            this.SubscriptionID = previousPolicy.SubscriptionID;
        }

        public AzurePolicyModel(PolicySummaryModel previousPolicy, string scopeType) {
            this.AzPolicyId = previousPolicy.PolicyId;
            this.PolicyName = previousPolicy.PolicyName;
            this.NotificationEmail = previousPolicy.NotificationEmail;
            this.ScopeGuid = previousPolicy.ScopeGuid;
            // ScopeType comes from the argument rather than from the summary.
            this.ScopeType = scopeType;
            this.CAPublicKey = previousPolicy.CAPublicKey;
            this.CertificateType = previousPolicy.CertificateType;
            this.IsOwner = previousPolicy.IsOwner;
            this.AutoAddPrincipalstoVMs = previousPolicy.AutoAddPrincipalstoVMs;
            this.SubscriptionID = previousPolicy.SubscriptionID;
        }

        [JsonPropertyName("PolicyName")]
        public string? PolicyName { get; set; }

        /// <summary>
        /// EmailAddress treats null as valid, so Required is what rejects a missing address.
        /// </summary>
        [Required]
        [EmailAddress(ErrorMessage = "Please enter a valid email address")]
        [JsonPropertyName("NotificationEmail")]
        public string? NotificationEmail { get; set; }

        [Required]
        [JsonPropertyName("ScopeType")]
        public string? ScopeType { get; set; }

        [Required]
        [JsonPropertyName("ScopeGuid")]
        public string? ScopeGuid { get; set; }

        [JsonPropertyName("CAPublicKey")]
        public string? CAPublicKey { get; set; }

        [JsonPropertyName("CertificateType")]
        public string? CertificateType { get; set; }

        /// <summary>
        /// Both flags read as false when JSON omits them.
        /// </summary>
        [JsonPropertyName("AutoAddPrincipalstoVMs")]
        public bool AutoAddPrincipalstoVMs { get; set; }

        [JsonPropertyName("IsOwner")]
        public bool IsOwner { get; set; }
        [Required]
        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }
    }
}
