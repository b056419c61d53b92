using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents a user associated to a shield network configuration
/// </summary>
public class DBShieldNetworkUserModel
{
    /// <summary>
    /// The tenant ID of the Zero Trust Shield User
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string? TenantID { get; set; }
    /// <summary>
    /// The object ID of the user
    /// </summary>
    [JsonPropertyName("ObjectID")]
    public string? ObjectID { get; set; }
    /// <summary>
    /// The type user or service principal
    /// </summary>
    [JsonPropertyName("ObjectType")]
    public string? ObjectType { get; set; }
    /// <summary>
    /// The policy ID that is associated to the scep subject alternative name template
    /// </summary>
    [JsonPropertyName("PolicyID")]
    public string PolicyID { get; set; } = Guid.NewGuid().ToString();

    /// <summary>
    /// Used for deserialization; the PolicyID default GUID is replaced by any stored value.
    /// </summary>
    [JsonConstructor]
    public DBShieldNetworkUserModel()
    {   
    }
    /// <summary>
    /// Used to convert the deserialized JSON request model into the database model for network profiles
    /// </summary>
    /// <param name="aadObject"></param>
    /// <param name="tenantID"></param>
    /// <param name="policyID"></param>
    public DBShieldNetworkUserModel(AADObjectModel aadObject, string tenantID, string policyID)
    {
        // The policyID argument replaces the generated default, linking the user to an existing
        // network policy.
        ObjectID = aadObject.ObjectId;
        ObjectType = aadObject.ObjectType;
        PolicyID = policyID;
        TenantID = tenantID;
    }
}
