/*
 * Holds the settings a local server is set up with: its ID, tenant, Entra ID application,
 * Application Insights connection string, provider endpoint URL and container image. JSON
 * deserialization uses the parameterless constructor, so any missing key leaves that property an
 * empty string instead of null. The other constructor sets all six at once.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class LocalServerSetupModel
{
    [JsonConstructor]
    public LocalServerSetupModel() { }

    public LocalServerSetupModel(string localServerID, string tenantID, string entraIDApplication, string applicationInsightsConnectionString, string providerEndpointURL, string containerImage)
    {
        LocalServerID = localServerID;
        TenantID = tenantID;
        EntraIDApplication = entraIDApplication;
        ApplicationInsightsConnectionString = applicationInsightsConnectionString;
        ProviderEndpointURL = providerEndpointURL;
        ContainerImage = containerImage;
    }

    [JsonPropertyName("LocalServerID")]
    public string LocalServerID { get; set; } = string.Empty;

    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("EntraIDApplication")]
    public string EntraIDApplication { get; set; } = string.Empty;

    [JsonPropertyName("ApplicationInsightsConnectionString")]
    public string ApplicationInsightsConnectionString { get; set; } = string.Empty;

    [JsonPropertyName("ProviderEndpointURL")]
    public string ProviderEndpointURL { get; set; } = string.Empty;

    [JsonPropertyName("ContainerImage")]
    public string ContainerImage { get; set; } = string.Empty;
}
