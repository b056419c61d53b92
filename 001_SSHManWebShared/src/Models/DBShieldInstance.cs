using SSHManWeb.Shared.Services;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents a Zero Trust Shield container instance
/// </summary>
public class DBShieldInstance
{
    /// <summary>
    /// The subject name of the container instance
    /// </summary>
    [Key]
    [JsonPropertyName("ShieldInstanceSubjectName")]
    public string ShieldInstanceSubjectName { get; set; } = string.Empty;
    /// <summary>
    /// The fqdn or ipv address of the ZTS instance
    /// </summary>
    [JsonPropertyName("InstanceURL")]
    public string InstanceURL { get; set; }
    /// <summary>
    /// Indicates if the instance is private and tied to a tenant
    /// </summary>
    [JsonPropertyName("IsPrivate")]
    public bool IsPrivate { get; set; }
    /// <summary>
    /// The tenant ID that the instance is tied too if it is private
    /// </summary>
    [JsonPropertyName("ShieldPrivateTenantID")]
    public string ShieldPrivateTenantID { get; set; } = string.Empty;
    /// <summary>
    /// The user that added the ZTS instance
    /// </summary>
    [JsonPropertyName("AddedBy")]
    public string AddedBy { get; set; } = string.Empty;
    /// <summary>
    /// Used to allow deserialization of model
    /// </summary>
    [JsonConstructor]
    public DBShieldInstance()
    {
    }
    /// <summary>
    /// Used to create a Zero Trust Shield container instance
    /// </summary>
    /// <param name="homeTenantId"></param>
    /// <param name="subjectName"></param>
    /// <param name="instanceURL"></param>
    /// <param name="addedBy"></param>
    public DBShieldInstance(string homeTenantId, string subjectName, string instanceURL, string addedBy)
    {
        // Privacy is derived from the subject name: a GUID-formatted name marks the instance as
        // private to a tenant.
        ShieldInstanceSubjectName = subjectName;
        InstanceURL = instanceURL;
        IsPrivate = FormatCheckerService.IsGuid(subjectName);
        AddedBy = addedBy;

        // For a non-private instance the tenant stays empty, so homeTenantId is ignored unless the
        // subject name is a GUID.
        if (IsPrivate)
        {
            ShieldPrivateTenantID = homeTenantId;
        }
    }
}
