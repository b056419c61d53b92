/*
 * Carries why a subscription is cancelled: a reason picked from a set and a free-text reason, with
 * a length limit constant.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SubscriptionCancellationFeedbackRequest
{
    /// <summary>
    /// The constructor does not apply this limit; it stores reasons of any length.
    /// </summary>
    public const int MaxReasonLength = 512;

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("SelectedReason")]
    public string SelectedReason { get; set; } = string.Empty;

    [JsonPropertyName("TypedReason")]
    public string TypedReason { get; set; } = string.Empty;

    public SubscriptionCancellationFeedbackRequest() { }

    public SubscriptionCancellationFeedbackRequest(string subscriptionID, string selectedReason, string typedReason)
    {
        // Null arguments become empty strings, so none of the three properties is null right after
        // this constructor.
        SubscriptionID = subscriptionID ?? string.Empty;
        SelectedReason = selectedReason ?? string.Empty;
        TypedReason = typedReason ?? string.Empty;
    }
}
