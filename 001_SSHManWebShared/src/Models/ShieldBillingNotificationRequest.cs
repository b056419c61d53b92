using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Sends a billing state notice. Which date has to be filled in depends on NotificationType.
/// </summary>
public class ShieldBillingNotificationRequest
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
    /// 'BlockCompleted', 'BlockWarning', 'DeleteCompleted', or 'BlockUnblocked'
    /// </summary>
    [JsonPropertyName("NotificationType")]
    public string NotificationType { get; set; } = string.Empty;

    /// <summary>
    /// Required if NotificationType is 'BlockCompleted' or 'BlockWarning'
    /// </summary>
    [JsonPropertyName("BlockDate")]
    public DateTimeOffset? BlockDate { get; set; }
    
    /// <summary>
    /// Required if NotificationType is 'DeleteCompleted'
    /// </summary>
    [JsonPropertyName("DeleteDate")]
    public DateTimeOffset? DeleteDate { get; set; }

    [JsonConstructor]
    public ShieldBillingNotificationRequest() { }
    
    /// <summary>
    /// Nothing checks here that BlockDate or DeleteDate matches the notification type. Both dates
    /// may be null.
    /// </summary>
    public ShieldBillingNotificationRequest(string tenantID, string subscriptionID, string notificationType, DateTimeOffset? blockDate, DateTimeOffset? deleteDate)
    {
        TenantID = tenantID;
        SubscriptionID = subscriptionID;
        NotificationType = notificationType;
        BlockDate = blockDate;
        DeleteDate = deleteDate;
    }
}
