using System.Net;
using System.Net.Sockets;
using ArmStandIn;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using SSHCertificatesClientSide.Models;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Tests.CertificatesClient;

/// <summary>
/// ARMHTTPClientService against the ARM stand-in, serving arm-data.json.
/// </summary>
public sealed class ARMHTTPClientServiceTests : IDisposable
{
    private const string Production = "0b1f6471-1bf0-4dda-aec3-cb9272f09590";
    private const string Development = "5a7c1e2b-3f4d-4e6a-9b8c-7d6e5f4a3b2c";
    private const string User = "6f1e2d3c-4b5a-4968-8776-5a4b3c2d1e0f";

    private readonly ArmStandInServer _arm;
    private readonly ARMHTTPClientService _service;

    public ARMHTTPClientServiceTests()
    {
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        int number = ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        _arm = new ArmStandInServer(Path.Combine(AppContext.BaseDirectory, "arm-data.json"), number);
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["ArmEndpoint"] = _arm.Url + "/" }).Build();
        _service = new ARMHTTPClientService(new HttpClient(), NullLogger<ARMHTTPClientService>.Instance, configuration);
    }

    public void Dispose() => _arm.Dispose();

    [Fact]
    public async Task ListsSubscriptionsAcrossPagesAndTheirResources()
    {
        var subscriptions = await _service.GetSubscriptionsAsync();
        Assert.Equal(["Production", "Development"], subscriptions.Select(s => s.DisplayName));
        Assert.Equal("/subscriptions/" + Production, subscriptions[0].Id);

        Assert.Equal(["kv-prod", "kv-secrets"], (await _service.GetSubAKVs(Production)).Select(k => k.Name));
        Assert.Equal(["hub-prod"], (await _service.GetSubIoTHubsAsync(Production)).Select(h => h.Name));
        Assert.Equal("Microsoft.Devices/ProvisioningServices", Assert.Single(await _service.GetSubDPSAsync(Production)).Type);
        Assert.Empty(await _service.GetSubAKVs(""));
    }

    [Fact]
    public async Task ScopesTheUserOwns()
    {
        var scopes = await _service.GetScopesUserOwnsAsync(User);
        Assert.Equal(
            ["/subscriptions/" + Production, $"/subscriptions/{Production}/resourceGroups/web", $"/subscriptions/{Production}/resourceGroups/data", $"/subscriptions/{Development}/resourceGroups/dev"],
            scopes.Select(s => s.Scope));
        Assert.Equal("dev (from subscription: " + Development + ")", scopes[3].DisplayName);

        Assert.Empty(await _service.GetScopesUserOwnsAsync("9a8b7c6d-5e4f-4a3b-8c2d-1e0f9a8b7c6d"));
        Assert.Empty(await _service.GetScopesUserOwnsAsync("it's-not-an-id"));
    }

    [Fact]
    public async Task RoleDefinitionsAndScopeACLs()
    {
        var roles = await _service.GetScopeRoles("/subscriptions/" + Production);
        Assert.True(roles.Success);
        Assert.Contains("\"roleName\":\"Contributor\"", roles.Message);
        await Assert.ThrowsAsync<ArgumentNullException>(() => _service.GetScopeRoles(" "));

        var acls = await _service.GetScopeACLs($"/subscriptions/{Production}/resourceGroups/web");
        Assert.Equal(2, acls.Count);
        Assert.Contains(acls, acl => acl.Properties.RoleDefinitionId.EndsWith("8e3af657-a8ff-443c-a75c-2fe8c4bcb635"));

        await Assert.ThrowsAsync<ArgumentNullException>(() => _service.GetScopeACLs($"/subscriptions/{Production}/resourceGroups"));
        var unknown = await Assert.ThrowsAsync<Exception>(() => _service.GetScopeACLs("/subscriptions/" + Guid.Empty));
        Assert.Equal($"The subscription '{Guid.Empty}' could not be found.", unknown.Message);
    }

    [Fact]
    public async Task AzureEndpointsOfASubscriptionOrResourceGroup()
    {
        APIResultModel[] all = await _service.GetAzureEndpointsAsync(Production);
        var vms = JsonConvert.DeserializeObject<AzureResourceGraphResponseModel>(all[0].Message)!;
        Assert.Equal(["web-1", "db-1"], vms.Data.Rows.Select(row => row[1]));
        Assert.Null(vms.Data.Rows[1][4]);
        string[] spark = Assert.Single(JsonConvert.DeserializeObject<AzureResourceGraphResponseModel>(all[1].Message)!.Data.Rows);
        Assert.Equal(["spark", "spark-ssh.example.test"], new[] { spark[1], spark[4] });

        APIResultModel[] web = await _service.GetAzureEndpointsAsync(Production, "web");
        Assert.Equal("20.1.2.3", Assert.Single(JsonConvert.DeserializeObject<AzureResourceGraphResponseModel>(web[0].Message)!.Data.Rows)[3]);
        Assert.Empty(JsonConvert.DeserializeObject<AzureResourceGraphResponseModel>(web[1].Message)!.Data.Rows);

        await Assert.ThrowsAsync<ArgumentNullException>(() => _service.GetAzureEndpointsAsync("production"));
    }

    [Fact]
    public async Task JITPoliciesAndRequests()
    {
        var policies = System.Text.Json.JsonSerializer.Deserialize<AzureJITPoliciesModel>((await _service.GetSubscriptionsJITPolicies(Production)).Message)!;
        JITListValue policy = Assert.Single(policies.value);
        JITListVirtualMachine vm = Assert.Single(policy.properties.virtualMachines);

        var accepted = await _service.SendAzureJIT(policy.id, new JITRequestModel(22, 3, vm, "203.0.113.7"));
        Assert.True(accepted.Success);
        Assert.Contains("PT3H", accepted.Message);

        var refused = await _service.SendAzureJIT(policy.id, new JITRequestModel(3389, 3, vm, "203.0.113.7"));
        Assert.False(refused.Success);
        Assert.Contains("does not allow port 3389", refused.Message);

        await Assert.ThrowsAsync<ArgumentNullException>(() => _service.SendAzureJIT(policy.id, null!));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _service.GetSubscriptionsJITPolicies(""));
    }
}
