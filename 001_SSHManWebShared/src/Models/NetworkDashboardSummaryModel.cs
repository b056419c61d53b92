/*
 * Holds the headline counts for one dashboard period and derives two figures from them that are
 * not serialized: the accept rate, and the change in total against the previous period.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class NetworkDashboardSummaryModel {
    public NetworkDashboardSummaryModel() { }

    public NetworkDashboardSummaryModel(long total, long accepts, long rejects,
        long uniqueIdentities, long networks, long rejectsLastHour, long previousTotal) {
        Total = total;
        Accepts = accepts;
        Rejects = rejects;
        UniqueIdentities = uniqueIdentities;
        Networks = networks;
        RejectsLastHour = rejectsLastHour;
        PreviousTotal = previousTotal;
    }

    [JsonPropertyName("Total")]
    public long Total { get; set; }

    [JsonPropertyName("Accepts")]
    public long Accepts { get; set; }

    [JsonPropertyName("Rejects")]
    public long Rejects { get; set; }

    [JsonPropertyName("UniqueIdentities")]
    public long UniqueIdentities { get; set; }

    [JsonPropertyName("Networks")]
    public long Networks { get; set; }

    [JsonPropertyName("RejectsLastHour")]
    public long RejectsLastHour { get; set; }

    [JsonPropertyName("PreviousTotal")]
    public long PreviousTotal { get; set; }

    /// <summary>
    /// Accepts as a percentage of Total, or 0.0 when Total is zero; for example, 90 accepts out of
    /// 120 gives 75.0.
    /// </summary>
    [JsonIgnore]
    public double SuccessRate => Total != 0
        ? (Accepts * 100.0) / Total
        : 0.0;

    /// <summary>
    /// Returns null rather than a number when PreviousTotal is zero, which keeps "no baseline"
    /// distinct from 0.0, meaning no change; for example, 150 against 120 gives 25.0, and 90
    /// against 120 gives -25.0.
    /// </summary>
    [JsonIgnore]
    public double? TotalDeltaPercent => PreviousTotal != 0
        ? ((Total - PreviousTotal) * 100.0) / PreviousTotal
        : (double?) null;
}
