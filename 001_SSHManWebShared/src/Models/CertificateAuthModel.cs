namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A request made for a tenant's subscription.
    /// </summary>
    public class CertificateAuthModel<T>
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }
    }
}
