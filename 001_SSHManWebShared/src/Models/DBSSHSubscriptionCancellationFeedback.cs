/*
 * Holds one subscription cancellation-feedback record: the tenant, subscription, customer email,
 * the chosen reason and a free-text reason. Each instance gets a fresh GUID string key and a UTC
 * creation time when it is constructed. The second constructor turns null arguments, including a
 * null feedback request, into empty strings, so every string property it sets is non-null.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class DBSSHSubscriptionCancellationFeedback
{
    /// <summary>
    /// A new GUID string is generated for every instance, including one made by the parameterless
    /// constructor; a deserialized FeedbackID value then replaces it.
    /// </summary>
    [Key]
    [JsonPropertyName("FeedbackID")]
    public string FeedbackID { get; set; } = Guid.NewGuid().ToString();

    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("CustomerEmail")]
    public string CustomerEmail { get; set; } = string.Empty;

    [JsonPropertyName("SelectedReason")]
    public string SelectedReason { get; set; } = string.Empty;

    [JsonPropertyName("TypedReason")]
    public string TypedReason { get; set; } = string.Empty;

    [JsonPropertyName("DateCreated")]
    public DateTimeOffset DateCreated { get; set; } = DateTimeOffset.UtcNow;

    public DBSSHSubscriptionCancellationFeedback()
    {
    }

    public DBSSHSubscriptionCancellationFeedback(string tenantId, string subscriptionId, string customerEmail, SubscriptionCancellationFeedbackRequest? feedback)
    {
        TenantID = tenantId ?? string.Empty;
        SubscriptionID = subscriptionId ?? string.Empty;
        CustomerEmail = customerEmail ?? string.Empty;
        SelectedReason = feedback?.SelectedReason ?? string.Empty;
        TypedReason = feedback?.TypedReason ?? string.Empty;
    }
}
