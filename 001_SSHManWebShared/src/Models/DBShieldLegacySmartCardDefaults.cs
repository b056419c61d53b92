using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Used as a set of defaults to lookup or use
/// if a smart card pin, puk, is adminKey
/// is associated to a specific SmartCardProvider
/// but is not provided
/// used to identify default options for specific smart cards/tokens
/// to use in lieu of not having them provided in legacy configurations
/// </summary>
public class DBShieldLegacySmartCardDefaults
{
    /// <summary>
    /// The tenant ID that is associated to the items
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; }
    /// <summary>
    /// The subscription ID that is associated to the items
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; }
    /// <summary>
    /// the smart card provider to look up
    /// </summary>
    [JsonPropertyName("SmartCardProvider")]
    public string SmartCardProvider { get; set; } = string.Empty;
    /// <summary>
    /// The pin of the smart card
    /// </summary>
    [JsonPropertyName("Pin")]
    public string Pin { get; set; } = string.Empty;
    /// <summary>
    /// The PUK of the smart card
    /// </summary>
    [JsonPropertyName("PUK")]
    public string PUK { get; set; } = string.Empty;
    /// <summary>
    /// The admin key of the smart card to the variables
    /// </summary>
    [JsonPropertyName("AdministratorKey")]
    public string AdministratorKey { get; set; } = string.Empty;
    /// <summary>
    /// Used for JSON deserialization
    /// </summary>
    public DBShieldLegacySmartCardDefaults()
    {
    }
    /// <summary>
    /// Used to create defaults
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="subscriptionID"></param>
    /// <param name="provider"></param>
    /// <param name="pin"></param>
    /// <param name="administratorKey"></param>
    public DBShieldLegacySmartCardDefaults(string tenantID, string subscriptionID, string provider, string pin, string administratorKey)

    {
        // PUK is not a parameter and stays empty for defaults created here.
        TenantID = tenantID;
        SubscriptionID = subscriptionID;
        SmartCardProvider = provider;
        Pin = pin;
        AdministratorKey = administratorKey;
    }
}
