using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Model used to deliver a Connct Device details to a call to delete a connect device.
/// </summary>
public class DeleteConnectDeviceModel
{
    /// <summary>
    /// Parameterless constructor for deserialization; every field then starts as an empty string
    /// instead of null.
    /// </summary>
    public DeleteConnectDeviceModel() { }
    /// <summary>
    /// Defined constructor to create a new DeleteConnectDeviceModel.
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="objectID"></param>
    /// <param name="deviceID"></param>
    public DeleteConnectDeviceModel(string tenantID, string objectID, string deviceID)
    {
        TenantID = tenantID;
        ObjectID = objectID;
        DeviceID = deviceID;
    }

    /// <summary>
    /// TenantID of the device.
    /// </summary>
    [JsonPropertyName(nameof(TenantID))]
    public string TenantID { get; set; } = string.Empty;

    /// <summary>
    /// ObjectID of the device owner.
    /// </summary>
    [JsonPropertyName(nameof(ObjectID))]
    public string ObjectID { get; set; } = string.Empty;

    /// <summary>
    /// DeviceID of the device.
    /// </summary>
    [JsonPropertyName(nameof(DeviceID))]
    public string DeviceID { get; set; } = string.Empty;
}
