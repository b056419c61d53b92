namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// The DNS zone that answers ACME DNS challenges, and the provider that hosts it.
    /// </summary>
    public class DnsChallengeZoneDetails
    {
        [JsonPropertyName("Provider")]
        public DnsProviderType Provider { get; set; }

        [JsonPropertyName("TenantId")]
        public string TenantId { get; set; }

        [JsonPropertyName("ZoneId")]
        public string ZoneId { get; set; }
    }
}
