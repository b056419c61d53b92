namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// An Azure subscription or resource group as Azure Resource Manager lists it.
    /// </summary>
    public class SubscriptionValue
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }
    }
}
