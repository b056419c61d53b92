/*
 * Pairs an extended key usage OID with a display name. Both may be null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadiusEKUModel
{
    [JsonPropertyName("Oid")]
    public string? Oid { get; set; }

    [JsonPropertyName("Name")]
    public string? Name { get; set; }
}
