using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Everything the EZCAService networking dashboard needs to aggregate one customer's
/// radius_auth_attempts rows. DateFrom/DateTo are midnight-bounded dates picked by
/// the MSP team; EZCAService iterates the date range, opens the per-day partition,
/// and groups by the chosen Granularity.
/// </summary>
public class NetworkDashboardRequestModel {
    /// <summary>
    /// DateFrom and DateTo default to the minimum DateTimeOffset when never set.
    /// </summary>
    public NetworkDashboardRequestModel() { }

    public NetworkDashboardRequestModel(DateTimeOffset dateFrom, DateTimeOffset dateTo,
        DashboardBucketGranularity granularity) {
        DateFrom = dateFrom;
        DateTo = dateTo;
        Granularity = granularity;
    }

    [JsonPropertyName("DateFrom")]
    public DateTimeOffset DateFrom { get; set; }

    [JsonPropertyName("DateTo")]
    public DateTimeOffset DateTo { get; set; }

    /// <summary>
    /// An enum with no converter attribute here serializes as its number unless the serializer
    /// options add one.
    /// </summary>
    [JsonPropertyName("Granularity")]
    public DashboardBucketGranularity Granularity { get; set; }
}
