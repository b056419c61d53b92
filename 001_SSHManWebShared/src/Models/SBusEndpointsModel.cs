/*
 * Bundles Azure VM resources, Linux principals, a tenant id and a certificate string for JSON
 * exchange. The parameterless constructor leaves every member null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SBusEndpointsModel
{
    public SBusEndpointsModel() { }

    /// <summary>
    /// Stores the lists as given. The parameter order is VMs, principals, tenant, certificate.
    /// </summary>
    public SBusEndpointsModel(List<AzureVMResource> azureVMs, List<LinuxPrincipalModel>linuxPrincipals, string tenantID, string cert)
    {
        AzureVMs = azureVMs;
        TenantID = tenantID;
        Certificate = cert;
        LinuxPrincipals = linuxPrincipals;
    }
    [JsonPropertyName("AzureVMs")]
    public List<AzureVMResource>? AzureVMs { get; set; }
    [JsonPropertyName("LinuxPrincipals")]
    public List<LinuxPrincipalModel>? LinuxPrincipals { get; set; }
    [JsonPropertyName("TenantID")]
    public string? TenantID { get; set; }
    [JsonPropertyName("Certificate")]
    public string? Certificate { get; set; }
}
