using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents the result of a subscription sync operation from the CyretroShield API
/// </summary>
public class ShieldSubscriptionSyncResultModel : APIResultModel
{
    public ShieldSubscriptionSyncResultModel() { }

    public ShieldSubscriptionSyncResultModel(bool success, string message) : base(success, message) { }

    /// <summary>
    /// A null result throws before the base call reads it. The extra SIEM fields stay at false and
    /// empty.
    /// </summary>
    public ShieldSubscriptionSyncResultModel(APIResultModel result) : base(
        (result ?? throw new ArgumentNullException(nameof(result))).Success,
        result.Message
    ) { }

    /// <summary>
    /// This overload always reports Success = true. A SIEM provisioning failure is flagged
    /// separately so it does not fail the sync.
    /// </summary>
    public ShieldSubscriptionSyncResultModel(
        string message,
        bool isSIEMProvisioningFailed,
        string siemProvisioningAppID
    ) : base(true, message)
    {
        IsSIEMProvisioningFailed    = isSIEMProvisioningFailed;
        // Null becomes empty so the JSON never carries null for this field.
        SIEMProvisioningAppID       = siemProvisioningAppID ?? string.Empty;
    }

    /// <summary>
    /// Indicates if SIEM provisioning failed
    /// </summary>
    [JsonPropertyName("IsSIEMProvisioningFailed")]
    public bool IsSIEMProvisioningFailed { get; set; }

    /// <summary>
    /// The SIEM provisioning application ID
    /// </summary>
    [JsonPropertyName("SIEMProvisioningAppID")]
    public string SIEMProvisioningAppID { get; set; } = string.Empty;
}
