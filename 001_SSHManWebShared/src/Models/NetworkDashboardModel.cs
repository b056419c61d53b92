/*
 * Shapes the data for a RADIUS authentication dashboard. NetworkDashboardModel holds a summary,
 * volume buckets, breakdowns by method and by reject reason, the top NAS clients, the top failing
 * identities and per-location health. NasClientSummaryModel holds one NAS client's request and
 * failure counts and derives a failure percentage and a display name; neither derived value is
 * serialized. The summary and every list start non-null, so binding JSON that omits a section
 * still yields an empty collection rather than null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class NasClientSummaryModel {
    public const string UnknownDisplayName = "Unknown";

    public NasClientSummaryModel() { }

    public NasClientSummaryModel(string nasIdentifier, string nasIpAddress, string location,
        long requests, long failures) {
        NasIdentifier = nasIdentifier;
        NasIpAddress = nasIpAddress;
        Location = location;
        Requests = requests;
        Failures = failures;
    }

    /// <summary>
    /// NasIdentifier and NasIpAddress have no initializer, so they stay null when the JSON lacks
    /// them; the whitespace checks in DisplayName cover that case.
    /// </summary>
    [JsonPropertyName("NasIdentifier")]
    public string NasIdentifier { get; set; }

    [JsonPropertyName("NasIpAddress")]
    public string NasIpAddress { get; set; }

    [JsonPropertyName("Location")]
    public string Location { get; set; } = string.Empty;

    [JsonPropertyName("Requests")]
    public long Requests { get; set; }

    [JsonPropertyName("Failures")]
    public long Failures { get; set; }

    /// <summary>
    /// The zero-request guard returns 0.0 instead of dividing by zero; for example, 3 failures out
    /// of 40 requests gives 7.5.
    /// </summary>
    [JsonIgnore]
    public double FailurePercent => Requests != 0
        ? (Failures * 100.0) / Requests
        : 0.0;

    [JsonIgnore]
    public string DisplayName {
        get {
            // Human readable NAS Identifier wins. Fall back to the raw IP so
            // unconfigured vendor gear still shows up by source address, and
            // only call it Unknown when neither attribute is populated.
            if (!string.IsNullOrWhiteSpace(NasIdentifier)) {
                return NasIdentifier;
            }
            if (!string.IsNullOrWhiteSpace(NasIpAddress)) {
                return NasIpAddress;
            }
            return UnknownDisplayName;
        }
    }
}

public class NetworkDashboardModel {
    public const int TopRowsShown = 10;

    public NetworkDashboardModel() { }

    public NetworkDashboardModel(NetworkDashboardSummaryModel summary,
        List<AuthVolumeBucketModel> volumeBuckets,
        List<AuthMethodCountModel> methodBreakdown,
        List<RejectReasonCountModel> rejectReasons,
        List<NasClientSummaryModel> topNasClients,
        List<FailingIdentityModel> topFailingIdentities,
        List<LocationHealthModel> locations) {
        Summary = summary;
        VolumeBuckets = volumeBuckets;
        MethodBreakdown = methodBreakdown;
        RejectReasons = rejectReasons;
        TopNasClients = topNasClients;
        TopFailingIdentities = topFailingIdentities;
        Locations = locations;
    }

    [JsonPropertyName("Summary")]
    public NetworkDashboardSummaryModel Summary { get; set; } = new NetworkDashboardSummaryModel();

    [JsonPropertyName("VolumeBuckets")]
    public List<AuthVolumeBucketModel> VolumeBuckets { get; set; } = new List<AuthVolumeBucketModel>();

    [JsonPropertyName("MethodBreakdown")]
    public List<AuthMethodCountModel> MethodBreakdown { get; set; } = new List<AuthMethodCountModel>();

    [JsonPropertyName("RejectReasons")]
    public List<RejectReasonCountModel> RejectReasons { get; set; } = new List<RejectReasonCountModel>();

    [JsonPropertyName("TopNasClients")]
    public List<NasClientSummaryModel> TopNasClients { get; set; } = new List<NasClientSummaryModel>();

    [JsonPropertyName("TopFailingIdentities")]
    public List<FailingIdentityModel> TopFailingIdentities { get; set; } = new List<FailingIdentityModel>();

    [JsonPropertyName("Locations")]
    public List<LocationHealthModel> Locations { get; set; } = new List<LocationHealthModel>();
}
