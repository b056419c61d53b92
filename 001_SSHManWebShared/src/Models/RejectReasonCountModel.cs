/*
 * Pairs a reject-reason key with a 64-bit count of occurrences. It defaults to an empty key and
 * zero.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RejectReasonCountModel
{
    [JsonPropertyName("ReasonKey")]
    public string ReasonKey { get; set; } = string.Empty;

    public RejectReasonCountModel()
    {
    }

    public RejectReasonCountModel(string reasonKey, long count)
    {
        ReasonKey = reasonKey;
        Count = count;
    }

    [JsonPropertyName("Count")]
    public long Count { get; set; }
}
