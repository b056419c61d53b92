using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Used to represent a service connected with a provider tenant that can be used by VMs
/// to perform operations on behalf of VM hosted application and services
/// such as ACME client/server, SCEP Client/Server, and EZCA Client APIs
/// </summary>
public class DBShieldCyretroService
{
    /// <summary>
    /// The subject name in the certificate which is the client_id/appId of a service principal
    /// in active directory if not using a ACME/SCEP server
    /// </summary>
    [JsonPropertyName("ServiceSubjectName")]
    public string ServiceSubjectName { get; set; } = string.Empty;
    /// <summary>
    /// Used to associate a service to a specific tenant if the service does not use EZCA
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;
    /// <summary>
    /// The type of service the service is such as ACME, SCEP, EZCA, etc
    /// </summary>
    [JsonPropertyName("ServiceType")]
    public string ServiceType { get; set; } = "EZCA";
    /// <summary>
    /// The url of the service
    /// </summary>
    [Key]
    [JsonPropertyName("URL")]
    public string URL { get; set; } = string.Empty;
    /// <summary>
    /// The default location if EZCA is being used on shared services
    /// </summary>
    [JsonPropertyName("DefaultLocation")]
    public string DefaultLocation { get; set; } = string.Empty;
    /// <summary>
    /// Who added the service
    /// </summary>
    [JsonPropertyName("AddedBy")]
    public string AddedBy { get; set; } = string.Empty;
    /// <summary>
    /// Used to initially create the model
    /// </summary>
    [JsonConstructor]
    public DBShieldCyretroService()
    {
    }
    /// <summary>
    /// Used to create an location Cyretro Service
    /// </summary>
    /// <param name="dbLocation"></param>
    public DBShieldCyretroService(DBHostedLocation dbLocation)
    {
        URL = dbLocation.InstanceURL.TrimEnd('/');
        ServiceType = "EZRADIUS";
        DefaultLocation = dbLocation.InstanceLocation;
        // Shared locations leave TenantID empty so no tenant check applies; only a dedicated
        // location records its owner tenant, or empty when that is null.
        Shared = dbLocation.IsShared;
        if (!dbLocation.IsShared)
        {
            TenantID = dbLocation.InstanceOwnerTenant ?? string.Empty;
        }
    }
    /// <summary>
    /// Used to create a service instance
    /// </summary>
    /// <param name="serviceSubjectName"></param>
    /// <param name="tenantID"></param>
    /// <param name="serviceType"></param>
    /// <param name="url"></param>
    /// <param name="defaultLocation"></param>
    public DBShieldCyretroService(string serviceSubjectName, string tenantID, string serviceType, string url, string defaultLocation)
    {
        // Shared and IsDefaultService stay false and AddedBy stays empty with this constructor;
        // the URL is stored as given, without trimming.
        ServiceSubjectName = serviceSubjectName;
        TenantID = tenantID;
        ServiceType = serviceType;
        URL = url;
        DefaultLocation = defaultLocation;
    }
    /// <summary>
    /// Used as a copy constructor from a existing database reference
    /// </summary>
    /// <param name="existing"></param>
    public DBShieldCyretroService(DBShieldCyretroService existing)
    {
        // Copies every persisted property, including Shared and IsDefaultService, so a copy can be
        // edited without changing the source reference.
        ServiceSubjectName = existing.ServiceSubjectName;
        TenantID = existing.TenantID;
        Shared = existing.Shared;
        IsDefaultService = existing.IsDefaultService;
        ServiceType = existing.ServiceType;
        URL = existing.URL;
        DefaultLocation = existing.DefaultLocation;
        AddedBy = existing.AddedBy;
    }
    /// <summary>
    /// Use the ServiceType and this to verify the URL is legit
    /// works when using shared service endpoints so that TenantID verification can be omitted since
    /// a service is shared
    /// </summary>
    [JsonPropertyName("Shared")]
    public bool Shared { get; set; }
    /// <summary>
    /// Used to inform ZTS clients that the service provider being checked is the default service provider
    /// to be used on the client if a provider does not remap to a specific service type such as in the case of VPC/DMN VPN
    /// SSO Authentication
    /// </summary>
    [JsonPropertyName("IsDefaultService")]
    public bool IsDefaultService { get; set; }
}
