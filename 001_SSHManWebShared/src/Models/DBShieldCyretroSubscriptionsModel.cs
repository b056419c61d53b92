using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// used to represent a deployed Cyretro Service to a specific subscription
/// </summary>
public class DBShieldCyretroSubscriptionsModel
{
    /// <summary>
    /// The home tenant of the subscription
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; }
    /// <summary>
    /// The subscription that is subscribed to
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; }
    /// <summary>
    /// The service type that the deleted or subscribed too
    /// </summary>
    [JsonPropertyName("ServiceType")]
    public string ServiceType { get; set; }

    /// <summary>
    /// THe URL of the service
    /// </summary>
    [JsonPropertyName("URL")]
    public string URL { get; set; }

    /// <summary>
    /// indicates ifd the association has been deleted
    /// </summary>
    [JsonPropertyName("Deleted")]
    public bool Deleted { get; set; }
    /// <summary>
    /// If the association has been deleted wen it was deleted
    /// </summary>
    [JsonPropertyName("DeletedDate")]
    public DateTimeOffset? DeletedDate { get; set; }
    /// <summary>
    /// should only be updated when performing a soft delete and the deleted property is being set to true
    /// not used on initial creation
    /// </summary>
    [JsonPropertyName("DeletedBy")]
    public string DeletedBy  { get; set; } = string.Empty;
    /// <summary>
    /// The constructor used to rehydrate a JSON message
    /// </summary>
    [JsonConstructor]
    public DBShieldCyretroSubscriptionsModel()
    {

    }
    /// <summary>
    /// Used to create a subscription cyretro service instance
    /// </summary>
    /// <param name="sub"></param>
    /// <param name="type"></param>
    /// <param name="url"></param>
    public DBShieldCyretroSubscriptionsModel(DBShieldSubModel sub, string type, string url)
    {
        // Deleted, DeletedDate and DeletedBy are left at their defaults, so a new association
        // always starts as not deleted.
        TenantID = sub.TenantID;
        SubscriptionID = sub.SubscriptionID;
        ServiceType = type;
        URL = url;
    }
}
