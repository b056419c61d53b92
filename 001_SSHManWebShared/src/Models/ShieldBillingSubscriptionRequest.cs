using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Identifies a billing subscription by tenant and subscription ID. Both default to empty strings.
/// </summary>
public class ShieldBillingSubscriptionRequest
{
    /// <summary>
    /// TenantID from ProviderInfo on the registered Client
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    /// <summary>
    /// SubscriptionID from ProviderInfo on the registered Client
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonConstructor]
    public ShieldBillingSubscriptionRequest() { }
    
    public ShieldBillingSubscriptionRequest(string tenantID, string subscriptionID)
    {
        TenantID = tenantID;
        SubscriptionID = subscriptionID;
    }
}
