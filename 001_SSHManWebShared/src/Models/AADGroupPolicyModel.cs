namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// An SSH certificate policy whose access is granted through directory groups.
    /// </summary>
    public class AADGroupPolicyModel
    {
        [JsonPropertyName("PolicyId")]
        public string PolicyId { get; set; }

        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("NotificationEmail")]
        public string NotificationEmail { get; set; }

        [JsonPropertyName("CAPublicKey")]
        public string CAPublicKey { get; set; }

        [JsonPropertyName("CertificateType")]
        public string CertificateType { get; set; }

        [JsonPropertyName("IsOwner")]
        public bool IsOwner { get; set; }
    }
}
