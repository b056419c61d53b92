/*
 * Carries a local server's certificate signing request to the certificate service, and carries
 * back what that server needs: its signed certificate, the issuing and root CA certificates, and a
 * provider endpoint URL. The request pairs the server id and CSR with an MSPManagedSubscription
 * that names the customer subscription doing the issuing. The package is the reply. Both classes
 * bind by their explicit JsonPropertyName keys, so renaming a C# property leaves the wire format
 * as it is, while changing a key string breaks the binding.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

// Mirror of EZCAService.NetworkingAPIModels.ServerSetup* shapes. Keep these
// properties in lockstep with the EZCAService copy so the JSON binding works
// end-to-end. Any new required field needs to land here and there together.

public class MSPLocalServerSetupPackageRequest {
    [JsonPropertyName("LocalServerID")]
    public string LocalServerID { get; set; } = string.Empty;

    [JsonPropertyName("CSR")]
    public string CSR { get; set; } = string.Empty;

    [JsonConstructor]
    public MSPLocalServerSetupPackageRequest() { }
    public MSPLocalServerSetupPackageRequest(string localServerID, string csr, MSPManagedSubscription ezcaTarget) {
        LocalServerID = localServerID;
        CSR = csr;
        EZCATarget = ezcaTarget;
    }

    /// <summary>
    /// EZCATarget has no initializer, so it stays null after the parameterless constructor unless
    /// the JSON supplies it.
    /// </summary>
    [JsonPropertyName("EZCATarget")]
    public MSPManagedSubscription EZCATarget { get; set; }
}

public class MSPLocalServerSetupPackage {
    [JsonPropertyName("CertificatePEM")]
    public string CertificatePEM { get; set; } = string.Empty;

    [JsonPropertyName("IssuingCACertificate")]
    public string IssuingCACertificate { get; set; } = string.Empty;

    [JsonPropertyName("RootCertificate")]
    public string RootCertificate { get; set; } = string.Empty;

    [JsonPropertyName("ProviderEndpointURL")]
    public string ProviderEndpointURL { get; set; } = string.Empty;

    [JsonConstructor]
    public MSPLocalServerSetupPackage() { }
    public MSPLocalServerSetupPackage(string certificatePEM, string issuingCACertificate, string rootCertificate, string providerEndpointURL) {
        CertificatePEM = certificatePEM;
        IssuingCACertificate = issuingCACertificate;
        RootCertificate = rootCertificate;
        ProviderEndpointURL = providerEndpointURL;
    }
}
