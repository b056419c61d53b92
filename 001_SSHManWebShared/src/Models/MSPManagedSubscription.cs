using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Identifies the offboarded tenant/subscription an MSP request should run against.
/// Shared with EZCAService.
/// </summary>
public class MSPManagedSubscription {
    /// <summary>
    /// Customer deal id captured at onboarding.
    /// </summary>
    [JsonPropertyName("DealID")]
    public string DealID { get; set; } = string.Empty;

    [JsonPropertyName("CustomerTenantID")]
    public string CustomerTenantID { get; set; } = string.Empty;

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("SubscriptionName")]
    public string SubscriptionName { get; set; } = string.Empty;

    /// <summary>
    /// The VALNENEX tool record for the selected customer subscription discovered in MSPSettings.
    /// </summary>
    [JsonPropertyName("ToolName")]
    public string ToolName { get; set; } = string.Empty;

    [JsonPropertyName("ToolURL")]
    public string ToolURL { get; set; } = string.Empty;

    [JsonConstructor]
    public MSPManagedSubscription() { }

    /// <summary>
    /// SupportType is left at zero with this overload.
    /// </summary>
    public MSPManagedSubscription(string dealID, string customerTenantID, string subscriptionID, string subscriptionName, string toolName, string toolURL) {
        DealID = dealID;
        CustomerTenantID = customerTenantID;
        SubscriptionID = subscriptionID;
        SubscriptionName = subscriptionName;
        ToolName = toolName;
        ToolURL = toolURL;
    }

    /// <summary>
    /// Chains to the six-argument constructor first, then adds the support type.
    /// </summary>
    public MSPManagedSubscription(string dealID, string customerTenantID, string subscriptionID, string subscriptionName, string toolName, string toolURL, int supportType) :
        this(dealID, customerTenantID, subscriptionID, subscriptionName, toolName, toolURL) {
        SupportType = supportType;
    }

    /// <summary>
    /// The selected MSP support type returned from VALNENEX's MPSPartnerPerms.SupportType enum.
    /// </summary>
    [JsonPropertyName("SupportType")]
    public int SupportType { get; set; }
}
