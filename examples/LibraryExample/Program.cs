// One short use of each library on the input given on the command line:
//   --mac <MAC address>  --pem <PEM bundle file>  --principals alice:sudo,bob
//   --arm <address of the ARM stand-in>  --name <name> --email <email> (for the token's claims)
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using LocalClientSharedServices.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

string Option(string name, string fallback) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? fallback;

// 001: a MAC address and a PEM bundle (a bundle of two new certificates when no file is given).
string mac = Option("--mac", "aa-bb-cc-dd-ee-ff");
Console.WriteLine(ObjectValidationService.TryCreateMacAddressBytes(mac, out string macBytes)
    ? $"MAC address {mac} is {ObjectValidationService.PrettyMacAddress(macBytes)}"
    : $"Invalid MAC address: {mac}");
string pem = args.Contains("--pem") ? File.ReadAllText(Option("--pem", "")) : string.Concat(new[] { "CN=Root CA", "CN=Issuing CA" }.Select(subject =>
    new CertificateRequest(subject, ECDsa.Create(), HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1)).ExportCertificatePem() + "\n"));
foreach (string certificate in CertificateStringService.SplitPemCertificates(pem))
{
    Console.WriteLine("Certificate: " + CertificateStringService.GetCommonName(X509Certificate2.CreateFromPem(certificate).Subject));
}

// 002: a VM script for the Linux principals, and the subscriptions of the ARM stand-in.
var principals = Option("--principals", "alice:sudo,bob").Split(',').Select(p => new LinuxPrincipalModel { PrincipalName = p.Split(':')[0], Sudo = p.EndsWith(":sudo") });
Console.Write(ScriptCreatorService.CreateVMScript("echo '{CAKEY}' > /etc/ssh/ca.pub\n{USERSSCRIPT}", "useradd {USERNAME}\n{SUDOLINE}", "usermod -aG sudo {USERNAME}\n", "ssh-ed25519 AAAA example-ca", principals));
if (args.Contains("--arm"))
{
    var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["ArmEndpoint"] = Option("--arm", "") }).Build();
    var arm = new ARMHTTPClientService(new HttpClient(), NullLogger<ARMHTTPClientService>.Instance, configuration);
    foreach (SubscriptionValue subscription in await arm.GetSubscriptionsAsync())
    {
        Console.WriteLine($"Subscription: {subscription.DisplayName} ({subscription.Id})");
    }
}

// 004: the claims of an access token built from the name and email given.
static string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
string payload = System.Text.Json.JsonSerializer.Serialize(new { name = Option("--name", "Ada Lovelace"), unique_name = Option("--email", "ada@contoso.example") });
var token = new TokenResponse { AccessToken = Encode("{\"alg\":\"none\"}") + "." + Encode(payload) + "." };
Console.WriteLine($"Token user: {token.Username}, email: {token.Email ?? "(not a valid address)"}");
