using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Asks for one month of billing data for a tenant and subscription pair.
/// </summary>
public class ShieldBillingMonthRequest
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

    /// <summary>
    /// Represents the 'BillingMonth' key passed as a query parameter in the GetBillingProviderMonth function
    /// <para>
    /// -- Should be a DateTimeOffset of the first day of the chosen month to request billing data
    /// -- can be formatted as a string by using this convenient format
    /// --- DataAccessUtils.BILLING_SUB_FORMAT (yyyy-MM)
    /// </para>
    /// </summary>
    [JsonPropertyName("BillingMonth")]
    public DateTimeOffset BillingMonth { get; set; }

    [JsonConstructor]
    public ShieldBillingMonthRequest() { }
    
    /// <summary>
    /// billingMonth is stored as given and is not moved to the first day of the month. Callers must
    /// pass that first day themselves.
    /// </summary>
    public ShieldBillingMonthRequest(string tenantID, string subscriptionID, DateTimeOffset billingMonth)
    {
        TenantID = tenantID;
        SubscriptionID = subscriptionID;
        BillingMonth = billingMonth;
    }
}
