using System.Net;
using System.Net.Sockets;

namespace SSHManWeb.Tests;

/// <summary>
/// An HTTP listener on 127.0.0.1 for the tests: each request is recorded and answered by the
/// handler the test gives.
/// </summary>
public sealed class LocalHttpServer : IDisposable
{
    public record Request(string Method, string Path, string Authorization, string ContentType, string Body);

    private readonly HttpListener _listener = new();
    public List<Request> Requests { get; } = [];
    public string Url { get; }

    public LocalHttpServer(Func<Request, (int Status, string Body, Dictionary<string, string>? Headers)> handler)
    {
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        _listener.Prefixes.Add(Url);
        _listener.Start();
        _ = Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                using var reader = new StreamReader(context.Request.InputStream);
                var request = new Request(context.Request.HttpMethod, context.Request.Url!.PathAndQuery,
                    context.Request.Headers["Authorization"] ?? "", context.Request.ContentType ?? "", await reader.ReadToEndAsync());
                lock (Requests) Requests.Add(request);
                var (status, body, headers) = handler(request);
                context.Response.StatusCode = status;
                foreach (var header in headers ?? []) context.Response.Headers[header.Key] = header.Value;
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        });
    }

    public void Dispose() => _listener.Close();
}
