/*
 * Carries the outcome of an action that a device reports: its success flag, error text, profile
 * and certificate details, notification ID and app version. Each property serializes under a JSON
 * key equal to its name. The parameterless constructor serves deserialization, and the other fills
 * every property in one call.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class CyretroConnectActionModel
{
    public CyretroConnectActionModel() { }

    /// <summary>
    /// Optional arguments default to empty strings, false, and -1 for profileVersion. A caller can
    /// therefore report a bare success or failure with only the device, action, result and app
    /// version.
    /// </summary>
    public CyretroConnectActionModel(string deviceID, string action, bool success, string appVersion, string error = "", string profileID = "", int profileVersion = -1, string clientCertificatePem = "", string notificationDeviceId = "", bool installedInLocalStore = false)
    {
        DeviceID = deviceID;
        Action = action;
        Success = success;
        Error = error;
        ProfileID = profileID;
        ProfileVersion = profileVersion;
        ClientCertificatePem = clientCertificatePem;
        InstalledInLocalStore = installedInLocalStore;
        NotificationDeviceId = notificationDeviceId;
        AppVersion = appVersion;
    }

    [JsonPropertyName("DeviceID")]
    public string DeviceID { get; set; } = null!;

    [JsonPropertyName("Action")]
    public string Action { get; set; } = null!;

    [JsonPropertyName("Success")]
    public bool Success { get; set; }

    [JsonPropertyName("Error")]
    public string Error { get; set; } = null!;

    [JsonPropertyName("ProfileID")]
    public string ProfileID { get; set; } = null!;

    [JsonPropertyName("ProfileVersion")]
    public int ProfileVersion { get; set; }

    [JsonPropertyName("ClientCertificatePem")]
    public string ClientCertificatePem { get; set; } = null!;

    [JsonPropertyName("InstalledInLocalStore")]
    public bool InstalledInLocalStore { get; set; }

    [JsonPropertyName("NotificationDeviceId")]
    public string NotificationDeviceId { get; set; } = string.Empty;

    [JsonPropertyName("AppVersion")]
    public string AppVersion { get; set; } = null!;
}
