using System.Text;
using LocalClientSharedServices.Models;
using LocalClientSharedServices.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Identity.Client;

namespace SSHManWeb.Tests.LocalClient;

public class LocalClientTests
{
    private static HttpService CreateHttpService() =>
        new(NullLogger<HttpService>.Instance, new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>());

    [Fact]
    public async Task CallGenericAsyncSendsTheBodyAndBearerToken()
    {
        using var server = new LocalHttpServer(request => (200, request.Method + " " + request.Body, null));
        var service = CreateHttpService();

        foreach (var method in new[] { HttpMethod.Post, HttpMethod.Put, HttpMethod.Delete })
        {
            var result = await service.CallGenericAsync(server.Url + "api/items", "{\"id\":1}", "token-1", method);
            Assert.True(result.Success);
            Assert.Equal(method.Method + " {\"id\":1}", result.Message);
        }
        var get = await service.CallGenericAsync(server.Url + "api/items", null, null, HttpMethod.Get);
        Assert.Equal("GET ", get.Message);

        Assert.All(server.Requests.Take(3), request =>
        {
            Assert.Equal("Bearer token-1", request.Authorization);
            Assert.StartsWith("application/json", request.ContentType);
        });
        Assert.Equal("", server.Requests[3].Authorization);
    }

    [Fact]
    public async Task CallGenericAsyncRetriesAndReportsRefusals()
    {
        int calls = 0;
        using var server = new LocalHttpServer(request => request.Path switch
        {
            "/busy" => (++calls < 2 ? 429 : 200, "done", null),
            "/denied" => (403, "no", new() { ["WWW-Authenticate"] = "Bearer error=\"insufficient_scope\"" }),
            _ => (404, "missing", null),
        });
        var service = CreateHttpService();

        var retried = await service.CallGenericAsync(server.Url + "busy", "", "t", HttpMethod.Get);
        Assert.True(retried.Success);
        Assert.Equal(2, calls);

        var denied = await service.CallGenericAsync(server.Url + "denied", "", "t", HttpMethod.Get);
        Assert.False(denied.Success);
        Assert.Contains("WWW-Authenticate: Bearer error=\"insufficient_scope\"", denied.Message);

        var missing = await service.CallGenericAsync(server.Url + "other", "", "t", HttpMethod.Get);
        Assert.Equal("missing", missing.Message);
        Assert.Equal(4, server.Requests.Count);
    }

    [Fact]
    public async Task CallGenericAsyncGivesTheGenericMessageAfterTheRetries()
    {
        string url;
        using (var server = new LocalHttpServer(_ => (200, "", null))) url = server.Url;

        var result = await CreateHttpService().CallGenericAsync(url, "", "t", HttpMethod.Get);

        Assert.False(result.Success);
        Assert.Equal("Error contacting server, please try again later", result.Message);
    }

    [Fact]
    public async Task SilentSignInWithNothingCachedReturnsNullAndLogoutClearsTheCache()
    {
        var service = new MSALAuthenticationService();
        Assert.Null(await service.GetTokenAsync(AuthCacheConfig.AppScopes, true));
        Assert.Equal("Successfully logged out", await service.Logout());
    }

    private static string Token(string payloadJson)
    {
        static string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        return Encode("{\"alg\":\"none\"}") + "." + Encode(payloadJson) + ".sig";
    }

    private static TokenResponse FromMsal(string accessToken)
    {
        DateTimeOffset expires = DateTimeOffset.UtcNow.AddHours(1);
        var result = new AuthenticationResult(accessToken, false, "uid", expires, expires, "tenant", null, null, ["scope"], Guid.NewGuid());
        return new TokenResponse(result);
    }

    [Theory]
    [InlineData("{\"name\":\"Ada Lovelace\",\"unique_name\":\"ada@contoso.example\"}", "Ada Lovelace", "ada@contoso.example")]
    [InlineData("{\"given_name\":\"Ada\",\"family_name\":\"Byron\",\"unique_name\":\"live.com#ada\"}", "Ada Byron", null)]
    [InlineData("{\"given_name\":\"Ada\"}", null, null)]
    public void TokenResponseReadsTheClaims(string payload, string? username, string? email)
    {
        TokenResponse token = FromMsal(Token(payload));
        Assert.Equal(username, token.Username);
        Assert.Equal(email, token.Email);
        Assert.True(token.expires_at > DateTime.UtcNow);
    }

    [Fact]
    public void TokenWithoutPayloadThrows()
    {
        Assert.ThrowsAny<Exception>(() => FromMsal("no-segments").TokenModel);
    }

    [Fact]
    public void FilePathsFollowThisOS()
    {
        Assert.Equal(LocalAppConstants.LINUX, OSService.getOSName());
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "settings.json"), FileService.CreateFilePath("settings.json", "ezcms"));
        Assert.Equal("/etc/ezcms/settings.json", FileService.CreateFilePath("/etc/ezcms/settings.json", "ezcms"));
    }
}
