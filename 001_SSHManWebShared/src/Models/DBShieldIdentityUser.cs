using SSHManWeb.Shared.Services;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Defines an identity that is granted access to Zero Trust Shield features
/// </summary>
public class DBShieldIdentityUser
{
    /// <summary>
    /// Scopes the identity to a tenant, subscription and profile; the constructor copies all three
    /// from the same parent so they stay consistent.
    /// </summary>
    [JsonPropertyName("TenantID")]
    [StringLength(40)]
    public string TenantID { get; set; } = string.Empty;
    [JsonPropertyName("SubscriptionID")]
    [StringLength(40)]
    public string SubscriptionID { get; set; } = string.Empty;
    [JsonPropertyName("ProfileID")]
    [StringLength(40)]
    public string ProfileID { get; set; } = string.Empty;
    /// <summary>
    /// The Microsoft Entra object ID of the user
    /// </summary>
    [JsonPropertyName("ObjectID")]
    [StringLength(40)]
    public string ObjectID { get; set; } = string.Empty;
    /// <summary>
    /// The type of the Microsoft Entra object
    /// </summary>
    [JsonPropertyName("ObjectType")]
    [StringLength(50)]
    public string ObjectType { get; set; } = string.Empty;
    /// <summary>
    /// The displayname of the user at the time it was added
    /// </summary>
    [JsonPropertyName("DisplayName")]
    [StringLength(256)]
    public string DisplayName { get; set; } = string.Empty;
    /// <summary>
    /// The constructor used for normal request deseriazation
    /// </summary>
    [JsonConstructor]
    public DBShieldIdentityUser()
    {
    }
    /// <summary>
    /// THe constructor used to convert an AAD object to the child model
    /// </summary>
    /// <param name="dbIdentityParent"></param>
    /// <param name="aadObject"></param>
    public DBShieldIdentityUser(
        DBShieldIdentitySubParent dbIdentityParent,
        AADObjectModel aadObject
        )
    {
        // Both arguments are dereferenced below, so a null fails here with the parameter name
        // rather than later with a NullReferenceException.
        ArgumentNullException.ThrowIfNull(dbIdentityParent);
        ArgumentNullException.ThrowIfNull(aadObject);
        TenantID = dbIdentityParent.TenantID;
        SubscriptionID = dbIdentityParent.SubscriptionID;
        ProfileID = dbIdentityParent.ProfileID;
        ObjectID = aadObject.ObjectId;
        ObjectType = aadObject.ObjectType;
        // FriendlyName may be null; the stored display name is never null and falls back to empty.
        DisplayName = aadObject.FriendlyName ?? string.Empty;
    }
}
