/*
 * Links one directory object, taken from an AADObjectModel, to a Shield subscription and records
 * its permission level. The JSON names for the ID properties use "Id" casing, while the C#
 * properties use "ID".
 */
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models;

public class DBSubscriptionOwnerModel
{
    public DBSubscriptionOwnerModel() { }

    public DBSubscriptionOwnerModel(DBShieldSubModel subscription, AADObjectModel owner, string aclType)
    {
        SubscriptionID = subscription.SubscriptionID;
        TenantID = subscription.TenantID;
        DisplayName = owner.FriendlyName;
        ObjectID = owner.ObjectId;
        ObjectType = owner.ObjectType;
        // aclType is stored as given and is not checked against any list.
        PermissionLevel = aclType;
    }

    [MaxLength(128)]
    [JsonPropertyName("SubscriptionId")]
    public string SubscriptionID { get; set; }

    [MaxLength(128)]
    [JsonPropertyName("TenantId")]
    public string TenantID { get; set; }

    [MaxLength(128)]
    [JsonPropertyName(nameof(DisplayName))]
    public string DisplayName { get; set; }

    [MaxLength(50)]
    [JsonPropertyName("ObjectId")]
    public string ObjectID { get; set; }

    [MaxLength(50)]
    [JsonPropertyName(nameof(ObjectType))]
    public string ObjectType { get; set; }
    
    [MaxLength(50)]
    [JsonPropertyName(nameof(PermissionLevel))]
    public string PermissionLevel { get; set; }
}
