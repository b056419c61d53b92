using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Tests.CertificatesClient;

public class BackendAndScriptTests
{
    [Fact]
    public async Task BackendServiceSendsEachCall()
    {
        using var server = new LocalHttpServer(request => request.Path switch
        {
            "/secure" => (401, "denied", new() { ["WWW-Authenticate"] = "Bearer authorization_uri=\"https://login.example/\"" }),
            _ => (200, request.Method + " " + request.Body, null),
        });
        var backend = new HTTPClientBackendService(new HttpClient());

        string posted = await backend.PostNewAADGroupPolicyAsync(server.Url + "policies", new AADGroupPolicyModel { PolicyName = "Admins", IsOwner = true });
        Assert.StartsWith("POST {", posted);
        Assert.Contains("\"PolicyName\":\"Admins\"", posted);
        Assert.Equal("POST {\"a\":1}", (await backend.PostToBackend(server.Url + "items", "{\"a\":1}")).Message);
        Assert.Equal("GET ", (await backend.CallGetApiAsync(server.Url + "items")).Message);
        Assert.Equal("DELETE ", (await backend.SendDelete(server.Url + "items/1")).Message);

        var unauthorized = await backend.CallGetApiAsync(server.Url + "secure");
        Assert.False(unauthorized.Success);
        Assert.Equal("Bearer authorization_uri=\"https://login.example/\"", unauthorized.Message);
        await Assert.ThrowsAsync<ArgumentNullException>(() => backend.CallGetApiAsync(""));
    }

    [Fact]
    public async Task BackendAndPublicServicesRetryServerErrors()
    {
        var attempts = new Dictionary<string, int>();
        using var server = new LocalHttpServer(request =>
        {
            int attempt = attempts[request.Path] = attempts.GetValueOrDefault(request.Path) + 1;
            return (attempt == 1 ? (request.Path.EndsWith("busy") ? 503 : 500) : 200, "ok " + attempt, null);
        });

        Assert.Equal("ok 2", (await new HTTPClientBackendService(new HttpClient()).PostToBackend(server.Url + "backend/busy", "{}")).Message);
        var publicService = new PublicHttpService(new HttpClient());
        Assert.Equal("ok 2", (await publicService.CallGetApiAsync(server.Url + "public/get")).Message);
        var posted = await publicService.PostToBackend(server.Url + "public/post", "{}");
        Assert.True(posted.Success);
        Assert.Equal("ok 2", posted.Message);
    }

    private static readonly LinuxPrincipalModel[] Principals =
    [
        new() { PrincipalName = "alice", Sudo = true },
        new() { PrincipalName = "bob" },
    ];

    [Theory]
    [InlineData("Ubuntu", "usermod -aG sudo alice")]
    [InlineData("redhat", "usermod -aG wheel alice")]
    [InlineData("Alpine", null)]
    public void CloudInitScriptGivesSudoByDistro(string distro, string? sudoCommand)
    {
        string script = ScriptCreatorService.CreateCloudInitScript("key: {CAKEY}\nruncmd:\n{CREATELINUXUSERS}{CREATEUSERSAUTH}", "ssh-ed25519 AAAA", Principals, distro);

        Assert.StartsWith("key: ssh-ed25519 AAAA\n", script);
        Assert.Contains("  - cloud-init-per once ssh-user-bob useradd bob \n", script);
        Assert.Contains("- echo 'alice' > /etc/ssh/auth_principals/alice \n", script);
        if (sudoCommand == null)
        {
            Assert.DoesNotContain("usermod", script);
            Assert.DoesNotContain("ssh-sudouser", script);
        }
        else
        {
            Assert.Contains("ssh-sudouser-alice   " + sudoCommand + " \n", script);
            Assert.DoesNotContain("sudouser-bob", script);
        }
        Assert.Throws<ArgumentNullException>(() => ScriptCreatorService.CreateCloudInitScript("", "key", Principals, distro));
    }

    [Fact]
    public void VMScriptGivesSudoOnlyToSudoUsers()
    {
        string script = ScriptCreatorService.CreateVMScript("#!/bin/sh\necho '{CAKEY}'\n{USERSSCRIPT}", "useradd {USERNAME}\n{SUDOLINE}", "usermod -aG sudo {USERNAME}\n", "ssh-rsa AAAA", Principals);

        Assert.Equal("#!/bin/sh\necho 'ssh-rsa AAAA'\nuseradd alice\nusermod -aG sudo alice\nuseradd bob\n", script);
        Assert.Throws<ArgumentException>(() => ScriptCreatorService.CreateVMScript("t", "u", "", "key", Principals));
    }
}
