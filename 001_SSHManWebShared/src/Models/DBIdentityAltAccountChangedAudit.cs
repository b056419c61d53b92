namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Audit record for one alternate-account change of an identity domain, tagged with EventID 7.
    /// Changes holds a JSON array of AuditFieldChange rows.
    /// </summary>
    public class DBIdentityAltAccountChangedAudit
    {
        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string? TenantID { get; set; }

        [JsonPropertyName("DomainID")]
        public string? DomainID { get; set; }

        [JsonPropertyName("AltDomainID")]
        public string? AltDomainID { get; set; }

        [JsonPropertyName("ChangedBy")]
        public string? ChangedBy { get; set; }

        [JsonPropertyName("ChangedByFriendlyName")]
        public string? ChangedByFriendlyName { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 7;

        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = "[]";
    }
}
