namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// An approval policy of a group-based SSH certificate policy.
    /// </summary>
    public class AADGroupApprovalPolicyModel
    {
        [JsonPropertyName("PolicyId")]
        public string PolicyId { get; set; }

        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; }

        [JsonPropertyName("DefaultExtensions")]
        public List<string> DefaultExtensions { get; set; }

        [JsonPropertyName("MaxCertLength")]
        public int MaxCertLength { get; set; }
    }
}
