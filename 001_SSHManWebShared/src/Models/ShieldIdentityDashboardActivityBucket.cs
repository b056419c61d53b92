/*
 * Pairs a bin timestamp with two counters, security token requests and PUK retrievals; it is built
 * empty for deserialization or from all three values.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>One time-bin of Shield identity activity in the dashboard time range.</summary>
public class ShieldIdentityDashboardActivityBucket
{
    /// <summary>
    /// Identifies the bin, and the two counts below apply to that bin only.
    /// </summary>
    [JsonPropertyName("TimeBin")]
    public DateTimeOffset TimeBin { get; set; }

    [JsonPropertyName("SecurityTokenRequests")]
    public int SecurityTokenRequests { get; set; }

    [JsonPropertyName("PukRetrievals")]
    public int PukRetrievals { get; set; }

    [JsonConstructor]
    public ShieldIdentityDashboardActivityBucket() { }

    public ShieldIdentityDashboardActivityBucket(DateTimeOffset timeBin, int securityTokenRequests, int pukRetrievals)
    {
        TimeBin = timeBin;
        SecurityTokenRequests = securityTokenRequests;
        PukRetrievals = pukRetrievals;
    }
}
