using System.Text.Json.Serialization;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Common summary for hybrid group policies and Azure policies.
    /// </summary>
    public class PolicySummaryModel
    {
        public PolicySummaryModel()
        {

        }

        public PolicySummaryModel(DBAADGroupPolicyModel policy, bool isOwner)
        {
            PolicyId = policy.PolicyId;
            PolicyName = policy.PolicyName;
            NotificationEmail = policy.NotificationEmail;
            CAPublicKey = policy.CAPublicKey;
            CertificateType = policy.CertificateType;
            PolicyType = "HybridPolicy"; //needed to differentiate when the same name exists between AAD and Hybrid policies.
            IsOwner = isOwner;
            SubscriptionID = policy.SubscriptionID;
        }

        /// <summary>
        /// Only the Azure-policy source fills ScopeGuid and AutoAddPrincipalstoVMs; the other
        /// constructors leave them null or false.
        /// </summary>
        public PolicySummaryModel(DBAzurePolicyModel policy, bool isOwner)
        {
            PolicyId = policy.PolicyId;
            PolicyName = policy.PolicyName;
            NotificationEmail = policy.NotificationEmail;
            CAPublicKey = policy.CAPublicKey;
            CertificateType = policy.CertificateType;
            PolicyType = "AzurePolicy"; //needed to differentiate when the same name exists between AAD and Hybrid policies.
            ScopeGuid = policy.ScopeGuid;
            IsOwner = isOwner;
            AutoAddPrincipalstoVMs = policy.AutoAddPrincipalstoVMs;
            SubscriptionID = policy.SubscriptionID;
        }

        public PolicySummaryModel(AADGroupPolicyModel policy)
        {
            PolicyId = policy.PolicyId;
            PolicyName = policy.PolicyName;
            NotificationEmail = policy.NotificationEmail;
            CAPublicKey = policy.CAPublicKey;
            CertificateType = policy.CertificateType;
            IsOwner = policy.IsOwner;
            PolicyType = "HybridPolicy"; //needed to differentiate when the same name exists between AAD and Hybrid policies.
            SubscriptionID = policy.SubscriptionID;
        }

        /// <summary>
        /// Built from an Azure policy model, this one tags the type AzurePolicy and takes
        /// the ID from AzPolicyId.
        /// </summary>
        public PolicySummaryModel(AzurePolicyModel policy)
        {
            PolicyId = policy.AzPolicyId;
            PolicyName = policy.PolicyName;
            NotificationEmail = policy.NotificationEmail;
            CAPublicKey = policy.CAPublicKey;
            CertificateType = policy.CertificateType;
            IsOwner = policy.IsOwner;
            PolicyType = "AzurePolicy"; //needed to differentiate when the same name exists between AAD and Hybrid policies.
            SubscriptionID = policy.SubscriptionID;
        }

        [JsonPropertyName("PolicyId")]
        public string PolicyId { get; set; }

        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; }

        [JsonPropertyName("NotificationEmail")]
        public string NotificationEmail { get; set; }

        [JsonPropertyName("CAPublicKey")]
        public string CAPublicKey { get; set; }

        [JsonPropertyName("CertificateType")]
        public string CertificateType { get; set; }

        [JsonPropertyName("PolicyType")]
        public string PolicyType { get; set; }

        [JsonPropertyName("ScopeGuid")]
        public string ScopeGuid { get; set; }

        [JsonPropertyName("IsOwner")]
        public bool IsOwner { get; set; }

        [JsonPropertyName("AutoAddPrincipalstoVMs")]
        public bool AutoAddPrincipalstoVMs { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }
    }
}
