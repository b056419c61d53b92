/*
 * Reports request counts and reachability for one named location, serialized under keys equal to
 * the property names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class LocationHealthModel
{
    public LocationHealthModel() { }

    public LocationHealthModel(string locationURL, string locationName, long total, long accepts, long rejects, bool reachable)
    {
        LocationURL = locationURL;
        LocationName = locationName;
        Total = total;
        Accepts = accepts;
        Rejects = rejects;
        Reachable = reachable;
    }

    [JsonPropertyName("LocationURL")]
    public string LocationURL { get; set; } = string.Empty;

    [JsonPropertyName("LocationName")]
    public string LocationName { get; set; } = string.Empty;

    [JsonPropertyName("Total")]
    public long Total { get; set; }

    [JsonPropertyName("Accepts")]
    public long Accepts { get; set; }

    [JsonPropertyName("Rejects")]
    public long Rejects { get; set; }

    [JsonPropertyName("Reachable")]
    public bool Reachable { get; set; }

    [JsonIgnore]
    public double SuccessRate => Total == 0 ? 0 : (Accepts * 100.0) / Total;
}
