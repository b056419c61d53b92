// Stand-in for Azure Resource Manager (ARM), the cloud server that ARMHTTPClientService asks about
// what a signed-in user can reach. It serves, on 127.0.0.1, only the calls that service makes,
// from a JSON data file it is given (see arm-data.json): subscriptions (paged), a subscription's
// resources by type, resource groups, role assignments and definitions, the resource graph's VM
// and HDInsight rows, JIT policies and JIT initiate, and ARM's error body for what it does not know.
// Start: dotnet run --project stubs/ArmStandIn -- --port 5080 --data stubs/ArmStandIn/arm-data.json
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ArmStandIn;

public sealed class ArmStandInServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly JsonObject _data;

    public string Url { get; }

    public ArmStandInServer(string dataFile, int port)
    {
        _data = JsonNode.Parse(File.ReadAllText(dataFile))!.AsObject();
        Url = $"http://127.0.0.1:{port}";
        _listener.Prefixes.Add(Url + "/");
        _listener.Start();
        _ = Task.Run(ServeAsync);
    }

    public static void Main(string[] args)
    {
        string Option(string name, string fallback) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? fallback;
        using var server = new ArmStandInServer(Option("--data", Path.Combine(AppContext.BaseDirectory, "arm-data.json")), int.Parse(Option("--port", "5080")));
        Console.WriteLine("ARM stand-in listening on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Dispose() => _listener.Close();

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            using var reader = new StreamReader(context.Request.InputStream);
            string body = await reader.ReadToEndAsync();
            (int status, JsonNode answer) = Answer(context.Request.HttpMethod, Uri.UnescapeDataString(context.Request.Url!.AbsolutePath).TrimEnd('/'),
                System.Web.HttpUtility.ParseQueryString(context.Request.Url.Query), body);
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    private static (int, JsonNode) Error(int status, string code, string message) =>
        (status, new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } });

    private static JsonObject Page(IEnumerable<JsonNode> items, string? nextLink = null) =>
        new() { ["value"] = new JsonArray(items.Select(i => i.DeepClone()).ToArray()), ["nextLink"] = nextLink };

    private IEnumerable<JsonObject> Subscriptions => _data["subscriptions"]!.AsArray().Select(s => s!.AsObject());

    private static IEnumerable<JsonObject> List(JsonObject parent, string name) =>
        (parent[name]?.AsArray() ?? []).Select(item => item!.AsObject());

    private static bool Same(string? a, string? b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    private static string SubscriptionScope(JsonObject subscription) => "/subscriptions/" + subscription["subscriptionId"];

    private static string ResourceId(JsonObject subscription, string resourceGroup, string type, string name) =>
        $"{SubscriptionScope(subscription)}/resourceGroups/{resourceGroup}/providers/{type}/{name}";

    /// <summary>
    /// A scope is /subscriptions/{id} or /subscriptions/{id}/resourceGroups/{name} that the data
    /// holds; anything else is ARM's not-found error.
    /// </summary>
    private (JsonObject? Subscription, (int, JsonNode)? Error) FindScope(string scope)
    {
        string[] parts = scope.Split('/');
        JsonObject? subscription = parts.Length >= 3 && Same(parts[1], "subscriptions")
            ? Subscriptions.FirstOrDefault(s => Same((string?)s["subscriptionId"], parts[2])) : null;
        if (subscription == null)
        {
            return (null, Error(404, "SubscriptionNotFound", $"The subscription '{(parts.Length >= 3 ? parts[2] : scope)}' could not be found."));
        }
        if (parts.Length == 5 && Same(parts[3], "resourceGroups") && List(subscription, "resourceGroups").Any(g => Same((string?)g["name"], parts[4])))
        {
            return (subscription, null);
        }
        return parts.Length == 3 ? (subscription, null)
            : (null, Error(404, "ResourceGroupNotFound", $"Resource group '{(parts.Length >= 5 ? parts[4] : "")}' could not be found."));
    }

    private (int, JsonNode) Answer(string method, string path, System.Collections.Specialized.NameValueCollection query, string body)
    {
        string filter = query["$filter"] ?? string.Empty;
        const string Authorization = "/providers/Microsoft.Authorization/";
        if (method == "GET" && Same(path, "/subscriptions"))
        {
            int pageSize = (int?)_data["pageSize"] ?? 100;
            int skip = int.Parse(query["$skiptoken"] ?? "0");
            var subscriptions = Subscriptions.Select(s => new JsonObject
            {
                ["id"] = SubscriptionScope(s), ["subscriptionId"] = s["subscriptionId"]!.DeepClone(), ["displayName"] = s["displayName"]!.DeepClone(), ["state"] = "Enabled"
            }).ToList();
            string? next = skip + pageSize < subscriptions.Count ? $"{Url}/subscriptions?api-version={query["api-version"]}&$skiptoken={skip + pageSize}" : null;
            return (200, Page(subscriptions.Skip(skip).Take(pageSize), next));
        }
        int authorizationAt = path.IndexOf(Authorization, StringComparison.OrdinalIgnoreCase);
        if (method == "GET" && authorizationAt >= 0)
        {
            string scope = path[..authorizationAt];
            var (subscription, error) = FindScope(scope);
            if (error != null) return error.Value;
            string kind = path[(authorizationAt + Authorization.Length)..];
            if (Same(kind, "roleDefinitions"))
            {
                return (200, Page(List(_data, "roleDefinitions").Select(d => new JsonObject
                {
                    ["id"] = $"{scope}{Authorization}roleDefinitions/{d["name"]}", ["name"] = d["name"]!.DeepClone(),
                    ["properties"] = new JsonObject { ["roleName"] = d["roleName"]!.DeepClone() }
                })));
            }
            if (!Same(kind, "roleAssignments")) return Error(404, "InvalidResourceType", "The resource type could not be found.");
            Match assignedTo = Regex.Match(filter, @"^assignedTo\('([^']*)'\)$");
            if (!assignedTo.Success && filter != "atScope()") return Error(400, "InvalidFilter", "The filter '" + filter + "' is not supported.");
            bool AtOrAbove(string assignmentScope) => (scope + "/").StartsWith(assignmentScope.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase);
            bool Below(string assignmentScope) => assignmentScope.StartsWith(scope + "/", StringComparison.OrdinalIgnoreCase);
            var assignments = List(_data, "roleAssignments").Where(a => assignedTo.Success
                    ? Same((string?)a["principalId"], assignedTo.Groups[1].Value) && (AtOrAbove((string)a["scope"]!) || Below((string)a["scope"]!))
                    : AtOrAbove((string)a["scope"]!))
                .Select((a, index) => new JsonObject
                {
                    ["id"] = $"{a["scope"]}{Authorization}roleAssignments/{new Guid(index + 1, 0, 0, new byte[8])}",
                    ["properties"] = new JsonObject
                    {
                        ["roleDefinitionId"] = $"{SubscriptionScope(subscription!)}{Authorization}roleDefinitions/{a["roleDefinitionId"]}",
                        ["principalId"] = a["principalId"]!.DeepClone(), ["scope"] = a["scope"]!.DeepClone()
                    }
                });
            return (200, Page(assignments));
        }
        if (method == "POST" && Same(path, "/providers/Microsoft.ResourceGraph/resources"))
        {
            return (200, ResourceGraph(JsonNode.Parse(body)!.AsObject()));
        }
        if (method == "POST" && path.EndsWith("/initiate", StringComparison.OrdinalIgnoreCase))
        {
            return InitiateJit(path[..^"/initiate".Length], JsonNode.Parse(body)!.AsObject());
        }
        string[] parts = path.Split('/');
        if (method == "GET" && parts.Length >= 4)
        {
            var (subscription, error) = FindScope(string.Join('/', parts.Take(3)));
            if (error != null) return error.Value;
            string rest = string.Join('/', parts.Skip(3));
            if (Same(rest, "resourcegroups"))
            {
                return (200, Page(List(subscription!, "resourceGroups").Select(g => new JsonObject
                {
                    ["id"] = $"{SubscriptionScope(subscription!)}/resourceGroups/{g["name"]}", ["name"] = g["name"]!.DeepClone(), ["location"] = g["location"]?.DeepClone()
                })));
            }
            if (Same(rest, "resources"))
            {
                Match type = Regex.Match(filter, @"^resourceType eq '([^']*)'$");
                return (200, Page(List(subscription!, "resources").Where(r => !type.Success || Same((string?)r["type"], type.Groups[1].Value)).Select(r => new JsonObject
                {
                    ["id"] = ResourceId(subscription!, (string)r["resourceGroup"]!, (string)r["type"]!, (string)r["name"]!),
                    ["name"] = r["name"]!.DeepClone(), ["type"] = r["type"]!.DeepClone(), ["location"] = r["location"]?.DeepClone()
                })));
            }
            if (Same(rest, "providers/Microsoft.Security/jitNetworkAccessPolicies"))
            {
                return (200, Page(List(subscription!, "jitPolicies").Select(p => JitPolicy(subscription!, p))));
            }
        }
        return Error(404, "InvalidResourceType", $"The resource '{path}' could not be found.");
    }

    private static JsonObject JitPolicy(JsonObject subscription, JsonObject policy)
    {
        string resourceGroup = (string)policy["resourceGroup"]!;
        return new JsonObject
        {
            ["id"] = $"{SubscriptionScope(subscription)}/resourceGroups/{resourceGroup}/providers/Microsoft.Security/locations/{policy["location"]}/jitNetworkAccessPolicies/{policy["name"]}",
            ["name"] = policy["name"]!.DeepClone(), ["kind"] = "Basic", ["type"] = "Microsoft.Security/locations/jitNetworkAccessPolicies", ["location"] = policy["location"]!.DeepClone(),
            ["properties"] = new JsonObject
            {
                ["virtualMachines"] = new JsonArray(List(policy, "virtualMachines").Select(vm => (JsonNode)new JsonObject
                {
                    ["id"] = ResourceId(subscription, resourceGroup, "Microsoft.Compute/virtualMachines", (string)vm["vmName"]!),
                    ["ports"] = new JsonArray(vm["ports"]!.AsArray().Select(port => (JsonNode)new JsonObject
                    {
                        ["number"] = port!.DeepClone(), ["protocol"] = "*", ["allowedSourceAddressPrefix"] = "*", ["maxRequestAccessDuration"] = "PT3H"
                    }).ToArray())
                }).ToArray())
            }
        };
    }

    /// <summary>
    /// Accepted when the policy exists and allows every VM and port the request names.
    /// </summary>
    private (int, JsonNode) InitiateJit(string policyId, JsonObject request)
    {
        JsonObject? policy = Subscriptions.SelectMany(s => List(s, "jitPolicies").Select(p => JitPolicy(s, p))).FirstOrDefault(p => Same((string?)p["id"], policyId));
        if (policy == null) return Error(404, "ResourceNotFound", $"The JIT policy '{policyId}' could not be found.");
        var allowed = policy["properties"]!["virtualMachines"]!.AsArray();
        foreach (JsonNode? vm in request["virtualMachines"]?.AsArray() ?? [])
        {
            JsonNode? policyVm = allowed.FirstOrDefault(v => Same((string?)v!["id"], (string?)vm!["id"]));
            foreach (JsonNode? port in vm!["ports"]?.AsArray() ?? [])
            {
                if (policyVm == null || !policyVm["ports"]!.AsArray().Any(p => (int?)p!["number"] == (int?)port!["number"]))
                {
                    return Error(400, "JitNetworkAccessPolicyNotAllowed", $"The JIT policy does not allow port {port!["number"]} on '{vm["id"]}'.");
                }
            }
        }
        return (202, new JsonObject { ["virtualMachines"] = request["virtualMachines"]?.DeepClone(), ["justification"] = request["justification"]?.DeepClone(), ["status"] = "Initiated" });
    }

    /// <summary>
    /// Answers the VM or HDInsight query with the rows of the subscriptions the request names, in
    /// the resource group its query names when it names one.
    /// </summary>
    private JsonObject ResourceGraph(JsonObject request)
    {
        string query = (string?)(request["Query"] ?? request["query"]) ?? string.Empty;
        var subscriptionIds = (request["Subscriptions"] ?? request["subscriptions"])?.AsArray().Select(s => (string?)s).ToList() ?? [];
        string list = query.Contains("microsoft.hdinsight/clusters", StringComparison.OrdinalIgnoreCase) ? "hdInsightClusters" : "virtualMachines";
        string type = list == "hdInsightClusters" ? "Microsoft.HDInsight/clusters" : "Microsoft.Compute/virtualMachines";
        Match resourceGroup = Regex.Match(query, @"resourceGroup =~ '((?:\\.|[^'\\])*)'");
        string? groupName = resourceGroup.Success ? Regex.Unescape(resourceGroup.Groups[1].Value) : null;
        Match osType = Regex.Match(query, @"where OSType =~ '([^']*)'");
        string[] columns = ["vmId", "vmName", "OSType", "publicIpAddress", "fqdn", "location"];
        // A VM's fqdn is its public IP's DNS name alone; the HDInsight query projects fqdn=publicIpAddress.
        var rows = Subscriptions.Where(s => subscriptionIds.Any(id => Same(id, (string?)s["subscriptionId"])))
            .SelectMany(s => List(s, list).Where(vm => (groupName == null || Same((string?)vm["resourceGroup"], groupName))
                && (!osType.Success || Same((string?)vm["OSType"], osType.Groups[1].Value))).Select(vm => new JsonArray(
                ResourceId(s, (string)vm["resourceGroup"]!, type, (string)vm["vmName"]!), (string?)vm["vmName"], (string?)vm["OSType"],
                (string?)vm["publicIpAddress"], (string?)(list == "hdInsightClusters" ? vm["fqdn"] ?? vm["publicIpAddress"] : vm["fqdn"]), (string?)vm["location"])))
            .ToArray();
        return new JsonObject
        {
            ["totalRecords"] = rows.Length, ["count"] = rows.Length,
            ["data"] = new JsonObject
            {
                ["columns"] = new JsonArray(columns.Select(c => (JsonNode)new JsonObject { ["name"] = c, ["type"] = "string" }).ToArray()),
                ["rows"] = new JsonArray(rows)
            }
        };
    }
}
