/*
 * Builds throwaway P-256 test material: a self-signed CA certificate, its PEM text, and a PEM
 * signing request.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace SSHManWeb.Tests;

/// <summary>
/// Certificates made for the tests with .NET's CertificateRequest.
/// </summary>
public static class TestCertificates
{
    public static X509Certificate2 CreateCA(string subject = "CN=Test Root")
    {
        using ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256);
        // Marks it as a CA with no path length limit, and makes the extension critical.
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        // Validity starts a day back, so it is already valid, and ends a year out.
        return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
    }

    public static string Pem(X509Certificate2 certificate) => certificate.ExportCertificatePem();

    public static string CsrPem(string subject = "CN=device")
    {
        using ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        // The key is disposed here, so only the request PEM survives.
        return new CertificateRequest(subject, key, HashAlgorithmName.SHA256).CreateSigningRequestPem();
    }
}
