/*
 * Requests a marketplace plan change for a tenant's subscription, naming the new plan and a
 * support level. Strings default to empty, so a deserialized request missing a key holds empty
 * strings rather than null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class MarketplacePlanChangeRequest
{
    [JsonConstructor]
    public MarketplacePlanChangeRequest() { }

    public MarketplacePlanChangeRequest(string tenantID, string subscriptionID, string planID, int supportLevel)
    {
        TenantID = tenantID;
        SubscriptionID = subscriptionID;
        PlanID = planID;
        SupportLevel = supportLevel;
    }

    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("PlanID")]
    public string PlanID { get; set; } = string.Empty;

    [JsonPropertyName("SupportLevel")]
    public int SupportLevel { get; set; }
}
