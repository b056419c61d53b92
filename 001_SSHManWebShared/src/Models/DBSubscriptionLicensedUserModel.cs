using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// User subscription model.  This is Subscription that an Azure AD user has explicitly given them access to via license (aka we KNOW they were given this subscription as part of an invitiation).
/// </summary>
public class DBSubscriptionLicensedUserModel
{
    public DBSubscriptionLicensedUserModel() { }

    /// <summary>
    /// Both the subscription and the owner must be non-null; each is read without a check.
    /// </summary>
    public DBSubscriptionLicensedUserModel(DBShieldSubModel subscription, AADObjectModel owner)
    {
        SubscriptionID = subscription.SubscriptionID;
        TenantID = subscription.TenantID;
        DisplayName = owner.FriendlyName;
        ObjectID = owner.ObjectId;
        ObjectType = owner.ObjectType;
    }

    /// <summary>
    /// The JSON names use "Id" casing, while the C# properties use "ID"; payloads must use the JSON
    /// names.
    /// </summary>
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
}
