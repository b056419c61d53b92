using SSHManWeb.Shared.Services;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Defines an a connection object between a mdm and ZTS to help keep mdm connections fresh
/// </summary>
public class DBShieldMDMConnection
{
    /// <summary>
    /// Together with SubscriptionID and ProfileID this ties the connection to one shield profile.
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("ProfileID")]
    public string ProfileID { get; set; } = string.Empty;

    /// <summary>
    /// The key ID of the MDM which is not private because we can only return a single MDM at a time
    /// </summary>
    [JsonPropertyName("MDMKey")]
    public string MDMKey { get; set; } = string.Empty;

    /// <summary>
    /// The provider API URL of the MDM
    /// </summary>
    [JsonPropertyName("ProviderURL")]
    public string ProviderURL { get; set; } = string.Empty;

    /// <summary>
    /// The Client ID of the MDM
    /// </summary>
    [JsonPropertyName("ClientID")]
    public string ClientID { get; set; } = string.Empty;

    /// <summary>
    /// Where the Secret of the MDM is located in keyvault or other means
    /// </summary>
    [JsonPropertyName("SecretLocation")]
    public string SecretLocation { get; set; } = string.Empty;
    /// <summary>
    /// The constructor used to Deserialized the object
    /// </summary>
    [JsonConstructor]
    public DBShieldMDMConnection()
    {
        
    }
    /// <summary>
    /// Create a MDM Connection using an existing MDM
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="subscriptionID"></param>
    /// <param name="profileID"></param>
    /// <param name="mdm"></param>
    public DBShieldMDMConnection(string tenantID, string subscriptionID, string profileID, MDMShieldModel mdm)
    {
        // SecretLocation is not taken from the MDM model and stays empty until set separately.
        TenantID=tenantID;
        SubscriptionID=subscriptionID;
        ProfileID=profileID;
        MDMKey = mdm.MDMKey;
        ProviderURL=mdm.MDMProviderURL;
        // The MDM username is stored as the client ID.
        ClientID=mdm.MDMUsername;
    }
    /// <summary>
    /// The constructor used as a copy constructor
    /// </summary>
    /// <param name="source"></param>
    public DBShieldMDMConnection(DBShieldMDMConnection source)
    {
        // Unlike the MDM-based constructor, this copies SecretLocation too.
        TenantID = source.TenantID;
        SubscriptionID = source.SubscriptionID;
        ProfileID = source.ProfileID;
        MDMKey = source.MDMKey;
        ProviderURL = source.ProviderURL;
        ClientID = source.ClientID;
        SecretLocation = source.SecretLocation;
    }
}
