namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A group-based SSH certificate policy, as the signed-in user sees it.
    /// </summary>
    public class AADGroupPolicyModel : DBAADGroupPolicyModel
    {
        [JsonPropertyName("IsOwner")]
        public bool IsOwner { get; set; }
    }
}
