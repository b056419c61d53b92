using System.Diagnostics;
using System.Formats.Asn1;
using System.Security.Cryptography.X509Certificates;

namespace SSHManWeb.Tests.AgentCertificateRequester;

public class ProgramTests
{
    private static (int ExitCode, string Output) Run(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AgentCertificateRequester.dll"));
        foreach (string arg in args)
        {
            start.ArgumentList.Add(arg);
        }
        using Process process = Process.Start(start)!;
        Task<string> error = process.StandardError.ReadToEndAsync();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output + error.Result);
    }

    [Fact]
    public void RequestsAndInstallsTheAgentCertificate()
    {
        string userName = "svc-agent-" + Guid.NewGuid().ToString("N");

        var (exitCode, output) = Run("--ca", "localhost\\Test CA", "--template", "AgentTemplate", "--userName", userName);

        Assert.Equal(0, exitCode);
        Assert.Contains("Certificate Installed", output);
        string sid = output.Split('\n').Single(l => l.StartsWith("Current user's SID: ")).Substring(20).Trim();
        Assert.Matches(@"^S-1-5-21-\d+-\d+-\d+-\d+$", sid);

        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        X509Certificate2 installed = store.Certificates.Single(c => c.Subject == "CN=" + userName);
        try
        {
            Assert.True(installed.HasPrivateKey);
            Assert.Equal(4096, installed.GetRSAPublicKey()!.KeySize);
            Assert.Equal("CN=Test CA", installed.Issuer);

            // The SID extension: SEQUENCE { [0] { OID 1.3.6.1.4.1.311.25.2.1, [0] { OCTET STRING sid } } }
            var writer = new AsnWriter(AsnEncodingRules.DER);
            using (writer.PushSequence())
            using (writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true)))
            {
                writer.WriteObjectIdentifier("1.3.6.1.4.1.311.25.2.1");
                using (writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true)))
                {
                    writer.WriteOctetString(System.Text.Encoding.ASCII.GetBytes(sid));
                }
            }
            Assert.Equal(writer.Encode(), installed.Extensions["1.3.6.1.4.1.311.25.2"]!.RawData);
        }
        finally
        {
            store.Remove(installed);
        }
    }

    [Fact]
    public void ReportsParserErrorsDenialsAndUnreachableCAs()
    {
        var missingCA = Run("--template", "AgentTemplate", "--userName", "svc-agent");
        Assert.NotEqual(0, missingCA.ExitCode);
        Assert.Contains("Option '--ca' is required.", missingCA.Output);
        Assert.DoesNotContain("Creating Private Key", missingCA.Output);

        var noTemplate = Run("--ca", "localhost\\Test CA", "--template", "", "--userName", "svc-agent-denied");
        Assert.Contains("Error requesting certificate: CR_DISP_DENIED", noTemplate.Output);
        Assert.DoesNotContain("Certificate Installed", noTemplate.Output);

        var unreachable = Run("--ca", "Test CA", "--template", "AgentTemplate", "--userName", "svc-agent");
        Assert.Equal(1, unreachable.ExitCode);
        Assert.Contains("Error getting certificate: ", unreachable.Output);

        var help = Run("--help");
        Assert.Equal(0, help.ExitCode);
        Assert.Contains("--userName", help.Output);
    }
}
