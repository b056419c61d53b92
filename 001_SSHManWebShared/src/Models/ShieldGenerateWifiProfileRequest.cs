/*
 * Request body for generating a Wi-Fi profile from a policy, with the SSID, authentication method,
 * security type, scope and join flags, and the certificate subject common name and alternative
 * names.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldGenerateWifiProfileRequest
{
    [JsonPropertyName("PolicyID")]
    public string PolicyID { get; set; } = string.Empty;

    /// <summary>
    /// The defaults describe certificate-based EAP-TLS on WPA2 Enterprise, installed machine-wide
    /// and auto-joining a visible network; deserialization keeps them when the keys are absent.
    /// </summary>
    [JsonPropertyName("AuthMethod")]
    public string AuthMethod { get; set; } = "EAP-TLS (Certificate)";

    [JsonPropertyName("Ssid")]
    public string Ssid { get; set; } = string.Empty;

    [JsonPropertyName("SecurityType")]
    public string SecurityType { get; set; } = "WPA2 Enterprise";

    [JsonPropertyName("MachineScope")]
    public bool MachineScope { get; set; } = true;

    [JsonPropertyName("AutoJoin")]
    public bool AutoJoin { get; set; } = true;

    [JsonPropertyName("HiddenNetwork")]
    public bool HiddenNetwork { get; set; } = false;

    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("SubjectCommonName")]
    public string SubjectCommonName { get; set; } = string.Empty;

    [JsonPropertyName("SubjectAltNames")]
    public List<AppleScepSanEntry> SubjectAltNames { get; set; } = new();

    [JsonConstructor]
    public ShieldGenerateWifiProfileRequest() { }
}
