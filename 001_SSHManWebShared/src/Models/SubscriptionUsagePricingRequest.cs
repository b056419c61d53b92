/*
 * Asks for usage pricing by tenant and billing subscription, with an Azure billing flag that
 * defaults to false.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SubscriptionUsagePricingRequest
{
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("BillingSubscriptionID")]
    public string BillingSubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("AzureBilling")]
    public bool AzureBilling { get; set; } = false;

    /// <summary>
    /// Makes deserialization use this constructor and fill properties through setters, rather than
    /// the three-argument constructor.
    /// </summary>
    [JsonConstructor]
    public SubscriptionUsagePricingRequest() { }

    public SubscriptionUsagePricingRequest(
        string tenantID,
        string billingSubscriptionID,
        bool azureBilling)
    {
        TenantID = tenantID;
        BillingSubscriptionID = billingSubscriptionID;
        AzureBilling = azureBilling;
    }
}
