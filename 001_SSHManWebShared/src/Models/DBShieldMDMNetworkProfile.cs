using SSHManWeb.Shared.Services;
using System.Text.Json;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents a MDM generated network profile
/// </summary>
public class DBShieldMDMNetworkProfile
{
    /// <summary>
    /// The home tenantID of the subscription
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string? TenantID { get; set; }
    /// <summary>
    /// The subscription identifier
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string? SubscriptionID { get; set; }
    /// <summary>
    /// The profile identifier
    /// </summary>
    [JsonPropertyName("ProfileID")]
    public string? ProfileID { get; set; }
    /// <summary>
    /// The SSID name of the connect
    /// </summary>
    [JsonPropertyName("SSID")]
    public string? SSID { get; set; }
    /// <summary>
    /// The friendly name of the Network policy
    /// </summary>
    [JsonPropertyName("FriendlyName")]
    public string? FriendlyName { get; set; }
    /// <summary>
    /// The WPA security level
    /// </summary>
    [JsonPropertyName("WPA")]
    public string? WPA { get; set; }
    /// <summary>
    /// indicates whether the policy was deployed via device profile
    /// </summary>
    [JsonPropertyName("DeviceProfile")]
    public bool DeviceProfile { get; set; }
    /// <summary>
    /// This property can be used to sync a user profile that is created with a device profile
    /// to make sure it is always fresh
    /// </summary>
    [JsonPropertyName("Synced")]
    public bool Synced { get; set; }
    /// <summary>
    /// The friendlyname of the SCEP profile
    /// </summary>
    [JsonPropertyName("SCEPCertProfileName")]
    public string? SCEPCertProfileName { get; set; }
    /// <summary>
    /// indicates if the association has been deleted
    /// </summary>
    [JsonPropertyName("Deleted")]
    public bool Deleted { get; set; }
    /// <summary>
    /// if the association has been deleted when it was deleted
    /// </summary>
    [JsonPropertyName("DeletedDate")]
    public DateTimeOffset? DeletedDate { get; set; }
    /// <summary>
    /// should only be updated when performing a soft delete and the deleted property is being set to true
    /// not used on initial creation
    /// </summary>
    [JsonPropertyName("DeletedBy")]
    public string DeletedBy { get; set; } = string.Empty;
    /// <summary>
    /// Parameterless constructor used by JSON deserialization; the soft-delete fields start unset
    /// and DeletedBy as empty.
    /// </summary>
    public DBShieldMDMNetworkProfile()
    {
        
    }
}
