/*
 * Talks to the Azure Resource Manager REST API. It lists subscriptions, Key Vaults, IoT hubs and
 * provisioning services, and finds the subscription and resource-group scopes where a user holds
 * either of two role definitions. It also reads role assignments and role definitions, asks
 * Resource Graph for Linux VM and HDInsight SSH endpoints, and lists or initiates just-in-time
 * access policies. Every HTTP call goes through SendGetToARM or SendPostToARM, which run the Polly
 * retry policy around SendMessageAsync and return an APIResultModel holding the response body and
 * a success flag instead of throwing. The list methods deserialize that body with Newtonsoft.Json
 * and follow NextLink pages, while GetSubRGs, GetUserScopeACLs and GetScopeACLs deserialize an
 * ARMError on failure and throw its message. The constructor sets the endpoint and retry policy
 * and nothing reassigns them, so concurrent calls started through Task.WhenAll only read this
 * shared state.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Polly;
using Polly.CircuitBreaker;
using Polly.Retry;
using SSHCertificatesClientSide.Models;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SSHCertificatesClientSide.Services
{
    /// <summary>
    /// sent simple raw HTTP request with automatic retries
    /// </summary>
    public class ARMHTTPClientService
    {
        /// <summary>
        /// The injected client that carries every request; it is set once in the constructor and
        /// not reassigned here.
        /// </summary>
        private HttpClient _httpClient;
        /// <summary>
        /// One policy instance is shared by every GET and POST, so all calls get the same retry
        /// schedule.
        /// </summary>
        private AsyncRetryPolicy<HttpResponseMessage> _retryPolicy;
        private readonly ILogger _logger;
        /// <summary>
        /// Base URL with no trailing slash; every path or scope appended to it must begin with "/".
        /// </summary>
        private string _armEndpoint = null;
        public ARMHTTPClientService(HttpClient httpClient, ILogger<ARMHTTPClientService> logger, Microsoft.Extensions.Configuration.IConfiguration configuration)
        {

            _logger = logger;
            _httpClient = httpClient;
            // Only these status codes count as transient. Any other failure, such as 401, 404 or
            // 429, comes back on the first attempt without a retry.
            var httpStatusCodesWorthRetrying = new[]
            {
                HttpStatusCode.RequestTimeout, // 408
                HttpStatusCode.InternalServerError, // 500
                HttpStatusCode.BadGateway, // 502
                HttpStatusCode.ServiceUnavailable, // 503
                HttpStatusCode.GatewayTimeout // 504
            };
            // Retries on a thrown HttpRequestException, on an exception wrapping a
            // TaskCanceledException, or on a listed status code, waiting 2, then 4, then 8
            // seconds. That gives at most four attempts and 14 seconds of waiting. If the last
            // attempt still returns a listed status, Polly hands that response back rather than
            // throwing.
            _retryPolicy = Policy.Handle<HttpRequestException>().OrInner<TaskCanceledException>().OrResult<HttpResponseMessage>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode)).WaitAndRetryAsync(new[] {TimeSpan.FromSeconds(2),TimeSpan.FromSeconds(4),TimeSpan.FromSeconds(8)});
            // Falls back to the public management endpoint when the ArmEndpoint configuration key
            // is absent.
            _armEndpoint = configuration["ArmEndpoint"] ?? "https://management.azure.com";
            _armEndpoint = _armEndpoint.TrimEnd('/');

        }
        /// <summary>
        /// Pages through the subscription listing. The first page is taken only when it succeeded,
        /// and each NextLink is followed until a page carries none.
        /// </summary>
        public async Task<List<SubscriptionValue>> GetSubscriptionsAsync()
        {
            List<SubscriptionValue> subscriptions = new List<SubscriptionValue>();
            try
            {
                // The result's Message holds the raw response body, which is deserialized below
                // only when Success is true.
                var r = await SendGetToARM($"{_armEndpoint}/subscriptions?api-version=2020-01-01");
                if (r.Success)
                {
                    var armResults = JsonConvert.DeserializeObject<ARMSubscriptionResultModel>(r.Message);
                    subscriptions.AddRange(armResults.Value);
                    // NextLink is a complete URL returned by ARM and is sent as is, so follow-up
                    // pages do not depend on _armEndpoint.
                    while (!string.IsNullOrWhiteSpace(armResults.NextLink))
                    {
                        r = await SendGetToARM(armResults.NextLink);
                        armResults = JsonConvert.DeserializeObject<ARMSubscriptionResultModel>(r.Message);
                        subscriptions.AddRange(armResults.Value);
                    }
                }                
            }
            catch(Exception ex)
            {
                // Any exception is logged when a logger was supplied and then swallowed, so the
                // caller receives whatever was gathered up to that point, possibly an empty list.
                if(_logger != null)
                {
                    _logger.LogError(ex, "Error getting subscription list");
                }
            }
            return subscriptions;
        }
        /// <summary>
        /// Uses the same paged pattern as GetSubscriptionsAsync over the subscription's generic
        /// resource listing; subID goes straight after "/subscriptions/", so it is the bare
        /// subscription ID, not a path.
        /// </summary>
        public async Task<List<AKVResultChild>> GetSubAKVs(string subID)
        {
            List<AKVResultChild> akvs = new List<AKVResultChild>();
            try
            {                
                // The $filter in the query string limits the listing to the Key Vault resource
                // type, so every page item is a vault.
                var r = await SendGetToARM($"{_armEndpoint}/subscriptions/{subID}/resources?$filter=resourceType eq 'Microsoft.KeyVault/vaults'&api-version=2019-09-01");
                if (r.Success)
                {
                    var armResults = JsonConvert.DeserializeObject<ARMAKVResultModel>(r.Message);
                    akvs.AddRange(armResults.Value);
                    while (!string.IsNullOrWhiteSpace(armResults.NextLink))
                    {
                        r = await SendGetToARM(armResults.NextLink);
                        armResults = JsonConvert.DeserializeObject<ARMAKVResultModel>(r.Message);
                        akvs.AddRange(armResults.Value);
                    }
                }
                
            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogError(ex, "Error getting subscription list");
                }
            }
            return akvs;
        }
        /// <summary>
        /// Same paged resource listing as GetSubAKVs, filtered to the IoT hub resource type
        /// instead.
        /// </summary>
        public async Task<List<IoTHubResultChild>> GetSubIoTHubsAsync(string subID)
        {
            
            List<IoTHubResultChild> iotHubs = new List<IoTHubResultChild>();
            try
            {                
                var r = await SendGetToARM($"{_armEndpoint}/subscriptions/{subID}/resources?$filter=resourceType eq 'Microsoft.Devices/IotHubs'&api-version=2021-04-01");
                if (r.Success)
                {
                    var armResults = JsonConvert.DeserializeObject<ARMIoTHubResultModel>(r.Message);
                    iotHubs.AddRange(armResults.Value);
                    while (!string.IsNullOrWhiteSpace(armResults.NextLink))
                    {
                        r = await SendGetToARM(armResults.NextLink);
                        armResults = JsonConvert.DeserializeObject<ARMIoTHubResultModel>(r.Message);
                        iotHubs.AddRange(armResults.Value);
                    }
                }
                
            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogError(ex, "Error getting IoT Hubs list");
                }
            }
            return iotHubs;
        }
        /// <summary>
        /// Same paged resource listing, filtered to the device provisioning service resource type.
        /// </summary>
        public async Task<List<DPSResultChild>> GetSubDPSAsync(string subID)
        {

            List<DPSResultChild> iotHubs = new List<DPSResultChild>();
            try
            {
                var r = await SendGetToARM($"{_armEndpoint}/subscriptions/{subID}/resources?$filter=resourceType eq 'Microsoft.Devices/ProvisioningServices'&api-version=2021-04-01");
                if (r.Success)
                {
                    var armResults = JsonConvert.DeserializeObject<ARMDeviceProvisioningResultModel>(r.Message);
                    iotHubs.AddRange(armResults.Value);
                    while (!string.IsNullOrWhiteSpace(armResults.NextLink))
                    {
                        r = await SendGetToARM(armResults.NextLink);
                        armResults = JsonConvert.DeserializeObject<ARMDeviceProvisioningResultModel>(r.Message);
                        iotHubs.AddRange(armResults.Value);
                    }
                }
                
            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogError(ex, "Error getting DPS list");
                }
            }
            return iotHubs;
        }

        /// <summary>
        /// gets a list of scopes the user owns, this is are a list subscriptions and resource groups
        /// </summary>
        /// <returns></returns>
        public async Task<List<ScopeInfoModel>> GetScopesUserOwnsAsync(string userID)
        {
            
            // Errors in the subscription listing are swallowed there, so a failed listing leads to
            // an empty scope list here rather than an exception.
            var subscriptions = await GetSubscriptionsAsync();
            var collectSubScopeTasks = new List<Task<IEnumerable<ScopeInfoModel>>>();
            foreach (var sub in subscriptions)
            {
                // Each lookup is started without awaiting, so the per-subscription requests run
                // concurrently.
                collectSubScopeTasks.Add(GetScopesUserOwnsInsideSubAsync(sub, userID));
            }

            // Task.WhenAll keeps the order of the tasks. An exception escaping any one lookup,
            // such as a GetSubRGs error raised through GetallRGsInSub, makes this await throw, and
            // no partial list is returned.
            var subScopesresult = await Task.WhenAll(collectSubScopeTasks);
            var scopesOwned = new List<ScopeInfoModel>();
            foreach (var s in subScopesresult)
            {
                scopesOwned.AddRange(s);
            }
            return scopesOwned;
        }

        /// <summary>
        /// Returns the raw role-definition response without parsing it. The scope is appended
        /// directly to the endpoint, so it must begin with "/", for example
        /// "/subscriptions/{guid}".
        /// </summary>
        public async Task<APIResultModel> GetScopeRoles(string scope)
        {
            if(string.IsNullOrWhiteSpace(scope))
            {
                throw new ArgumentNullException("scope cannot be null");
            }
            var s = await SendGetToARM($"{_armEndpoint}{scope}/providers/Microsoft.Authorization/roleDefinitions/?api-version=2015-07-01");
            return s;
        }

        /// <summary>
        /// inspects the user's role assignments to find the scopes inside the subscription where the user holds the Owner or Contributor role
        /// </summary>
        /// <param name="sub"></param>
        /// <returns></returns>
        private async Task<IEnumerable<ScopeInfoModel>> GetScopesUserOwnsInsideSubAsync(SubscriptionValue sub, string userID)
        {
            // Starts empty so that a failed ACL lookup leaves nothing to iterate.
            var subScopes = new List<ARMACLs>();
            try
            {
                // sub.Id is passed as a scope and appended right after the endpoint, so it must be
                // a path beginning with "/".
                subScopes = await GetUserScopeACLs(sub.Id, userID);
            }
            catch (Exception ex)
            {
                if(_logger != null)
                {
                    _logger.LogError(ex,"Error getting scopes");
                }
                
                // A failed lookup becomes "no scopes in this subscription" instead of failing the
                // whole GetScopesUserOwnsAsync call.
                subScopes = new List<ARMACLs>();
            }

                                    
            var scopesOwned = new List<ScopeInfoModel>();
            foreach (var item in subScopes)
            {
                // Counts path segments. "/subscriptions/abc" splits into "", "subscriptions",
                // "abc", giving 3. "/subscriptions/abc/resourceGroups/rg1" gives 5. Assignments at
                // any other depth, such as on a single resource, match neither branch and are
                // ignored.
                var itemScope = item.Properties.Scope.Split('/').Length;
                if (itemScope == 3) //scope is for the whole sub
                {
                    // Either of the two role definition IDs qualifies. Contains with a
                    // case-insensitive comparison matches the ID wherever the prefix in
                    // RoleDefinitionId starts and however it is cased.
                    if (item.Properties.RoleDefinitionId.Contains("/providers/Microsoft.Authorization/roleDefinitions/8e3af657-a8ff-443c-a75c-2fe8c4bcb635", StringComparison.InvariantCultureIgnoreCase) 
                        || item.Properties.RoleDefinitionId.Contains("/providers/Microsoft.Authorization/roleDefinitions/b24988ac-6180-42a0-ab88-20f7382dd24c", StringComparison.InvariantCultureIgnoreCase))
                    {
                        //if the user has one of those two roles at this scope then auto grant access to all RGs for completnes sake even if the user does not have a role asigned at the RG level
                        scopesOwned.Add(new ScopeInfoModel(sub));
                        // Makes another ARM call for each matching assignment. GetSubRGs throws on
                        // an ARM error, and that exception is not caught here.
                        scopesOwned.AddRange(await GetallRGsInSub(sub));
                    }
                    
                }
                else if(itemScope == 5) //scope is for a RG
                {
                    if (item.Properties.RoleDefinitionId.Contains("/providers/Microsoft.Authorization/roleDefinitions/8e3af657-a8ff-443c-a75c-2fe8c4bcb635", StringComparison.InvariantCultureIgnoreCase) || item.Properties.RoleDefinitionId.Contains("/providers/Microsoft.Authorization/roleDefinitions/b24988ac-6180-42a0-ab88-20f7382dd24c", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Uses the assignment's own scope string, so the resource-group path keeps
                        // whatever casing ARM returned.
                        scopesOwned.Add(new ScopeInfoModel(item.Properties.Scope));
                    }
                }
            }
            // Distinct relies on ScopeInfoModel's own equality. A resource group reached through
            // both a subscription-level and a group-level assignment collapses to one entry only
            // if that equality treats the two as equal.
            return scopesOwned.Distinct();
        }

        /// <summary>
        /// gets all resource groups of a subscription as scope models
        /// </summary>
        /// <param name="sub"></param>
        /// <returns></returns>
        private async Task<List<ScopeInfoModel>> GetallRGsInSub(SubscriptionValue sub)
        {
            // Turns each resource group's Id into a scope model, keeping the order returned by
            // GetSubRGs.
            var scopesOwned = new List<ScopeInfoModel>();
            var subRGs = await GetSubRGs(sub.Id);
            foreach (var item in subRGs.Select(i=>i.Id))
            {
                scopesOwned.Add(new ScopeInfoModel(item));
            }
            return scopesOwned;
        }

        /// <summary>
        /// gets the resources groups under a sub
        /// </summary>
        /// <param name="subScope"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private async Task<List<SubscriptionValue>> GetSubRGs(string subScope)
        {
            // Stays null unless ARM answered with a failure body; a non-null value after the try
            // is what triggers the throw.
            ARMError armError = null;
            // Resource groups are read through the subscription result model, and the caller uses
            // only each entry's Id.
            var armRBACResult = new ARMSubscriptionResultModel();
            try
            {
                var r = await SendGetToARM($"{_armEndpoint}{subScope}/resourcegroups?api-version=2020-06-01");
                if (r.Success)
                {
                    armRBACResult = JsonConvert.DeserializeObject<ARMSubscriptionResultModel>(r.Message);
                }
                else
                {
                    // A failed response body is parsed as an ARM error. The throw is deferred
                    // until after the catch so the error reaches the caller instead of being
                    // logged and swallowed.
                    armError = JsonConvert.DeserializeObject<ARMError>(r.Message);
                }
                
            }
            catch (Exception ex)
            {
                // An exception here, such as a body that does not parse, is only logged; the
                // method then returns the Value of the freshly constructed model.
                if (_logger != null)
                {
                    _logger.LogError(ex, "Error getting resource groups list");
                }
            }
            if (armError != null)
            {
                throw new Exception(armError.Message);
            }
            return armRBACResult.Value;
        }

        /// <summary>
        /// gets the scope that the user owns this returns the actual ACLs which reffer to Scopes
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        private async Task<List<ARMACLs>> GetUserScopeACLs(string scope, string userID)
        {
            // Follows the same error pattern as GetSubRGs: ARM failures are thrown after the try,
            // and other exceptions are logged.
            ARMError armError = null;
            var armRBACResult = new ARMRBACResponseModel();
            try
            {                                
                // The assignedTo filter asks ARM only for role assignments that apply to the given
                // principal under this scope.
                var r = await SendGetToARM($"{_armEndpoint}{scope}/providers/Microsoft.Authorization/roleAssignments?$filter=assignedTo('{userID}')&api-version=2020-04-01-preview");
                if (r.Success)
                {
                    armRBACResult = JsonConvert.DeserializeObject<ARMRBACResponseModel>(r.Message);
                }
                else
                {
                    armError = JsonConvert.DeserializeObject<ARMError>(r.Message);
                }                
            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogError(ex, "Error getting user Scopes");
                }
            }
            if (armError != null)
            {
                throw new Exception(armError.Message);
            }
            return armRBACResult.Value;
        }

        

        


        /// <summary>
        /// gets the azure end points exposed to the client through different resources owned by the user.
        /// </summary>
        /// <param name="subId"></param>
        /// <param name="resourceGroup"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public async Task<APIResultModel[]> GetAzureEndpointsAsync(string subId, string resourceGroup = null)
        {
            // Any value that is not a GUID, not just an empty one, is rejected before a request is
            // built.
            if (!FormatCheckerService.IsGuid(subId))
            {
                throw new ArgumentNullException("sub Id cannot be empty");
            }
            var reqs = BuildGraphResponse(subId, resourceGroup);
            var taskList = new List<Task<APIResultModel>>();
            foreach (var item in reqs)
            {
                // Both query bodies go to the same Resource Graph endpoint; each serialized body
                // carries its own subscription list and query text.
                taskList.Add(SendPostToARM($"{_armEndpoint}/providers/Microsoft.ResourceGraph/resources?api-version=2019-04-01", JsonConvert.SerializeObject(item)));
            }
            // The array keeps request order: index 0 is the VM query and index 1 is the HDInsight
            // query. Each entry reports its own Success, and neither send throws.
            return await Task.WhenAll(taskList);

        }

        /// <summary>
        /// Lists the just-in-time network access policies in one subscription and returns the raw
        /// response unparsed.
        /// </summary>
        public async Task<APIResultModel> GetSubscriptionsJITPolicies(string subId)
        {
            if (!FormatCheckerService.IsGuid(subId))
            {
                throw new ArgumentNullException("sub Id cannot be empty");
            }
            var r = await SendGetToARM($"{_armEndpoint}/subscriptions/{subId}/providers/Microsoft.Security/jitNetworkAccessPolicies?api-version=2020-01-01");
            return r;
        }

        /// <summary>
        /// jitPolicy must be the policy's full resource ID path beginning with "/", because
        /// "/initiate" is appended to it after the endpoint.
        /// </summary>
        public async Task<APIResultModel> SendAzureJIT(string jitPolicy, JITRequestModel jITRequest)
        {
            if (string.IsNullOrEmpty(jitPolicy))
            {
                throw new ArgumentNullException("JIT policyID cannot be null");
            }
            if(jITRequest == null)
            {
                throw new ArgumentNullException("JIT request cannot be null");
            }
            var r = await SendPostToARM($"{_armEndpoint}{jitPolicy}/initiate?api-version=2020-01-01", JsonConvert.SerializeObject(jITRequest));
            return r;
        }

        public async Task<List<ARMACLs>> GetScopeACLs(string scope)
        {
            // Applies the same segment count as the ownership check. For example,
            // "/subscriptions/abc/resourceGroups/rg1/providers/x/y" gives 8 and is rejected before
            // any request is sent.
            var errorsplit = scope.Split('/').Length;
            if (errorsplit != 3 && errorsplit != 5) //scope is not in one of the two known to be supported formats
            {
                throw new ArgumentNullException("scope " + scope + "is not properly formated acceptable formats: /subscriptions/{subGuid}/resourceGroups/{RG name} or /subscriptions/{subGuid}");
            }
            ARMError armError = null;
            var armRBACResult = new ARMRBACResponseModel();
            try
            {
                // The atScope() filter restricts the listing to assignments at this scope rather
                // than those on resources below it.
                var r = await SendGetToARM($"{_armEndpoint}{scope}/providers/Microsoft.Authorization/roleAssignments?$filter=atScope()&api-version=2015-07-01");
                if (r.Success)
                {
                    armRBACResult = JsonConvert.DeserializeObject<ARMRBACResponseModel>(r.Message);
                }
                else
                {
                    armError = JsonConvert.DeserializeObject<ARMError>(r.Message);
                }
            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogError(ex, "Error getting Scope ACLs");
                }
            }
            if (armError != null)
            {
                throw new Exception(armError.Message);
            }
            return armRBACResult.Value;
        }

        /// <summary>
        /// sens GET request to ARM api and returns the message body if success, and does a retry on the operation in casse of timeout, or transient errors
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private async Task<APIResultModel> SendGetToARM(string url)
        {
            var apiResult = new APIResultModel();
            try
            {

                // The lambda builds a new HttpRequestMessage on every attempt, because HttpClient
                // refuses to send the same request message twice.
                var responseMessage = await _retryPolicy.ExecuteAsync(async () => await SendMessageAsync(new HttpRequestMessage(HttpMethod.Get, url)));
                // The body is read whatever the status, so callers can parse either the payload or
                // an ARM error from Message.
                apiResult.Message = await responseMessage.Content.ReadAsStringAsync();
                // A retried call whose retries are exhausted still arrives here with the last
                // response's non-success status, so Success comes out false.
                apiResult.Success = responseMessage.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                apiResult.Success = false;
                // An AggregateException's default message begins with this text. In that case the
                // inner exception's message is reported instead of the generic wrapper text.
                if (ex.Message.Contains("One or more errors"))
                {
                    apiResult.Message = ex.InnerException.Message;
                }
                else
                {
                    apiResult.Message = ex.Message;
                }
            }
            // Failures are reported through Success and Message only; exceptions are caught and
            // not passed on.
            return apiResult;
        }

        /// <summary>
        /// bulds the graph request packet to get the available azure end pints exposed vis resources owned by the user as per their jwt
        /// </summary>
        /// <returns></returns>
        private List<AzureResourceGraphClientRequestModel> BuildGraphResponse(string subId, string resourceGroup)
        {
            // The VM request comes first and the HDInsight request second; this order fixes the
            // positions of the results returned by GetAzureEndpointsAsync.
            var reqs = new List<AzureResourceGraphClientRequestModel>() { BuildVMGraphRequest(subId, resourceGroup), BuildHDInsightGraphRequest(subId, resourceGroup) };
            return reqs;
        }

        /// <summary>
        /// bulds the graph request packet to get the available azure end pints exposed via VMs owned by the user as per their jwt
        /// </summary>
        /// <returns></returns>
        private static AzureResourceGraphClientRequestModel BuildVMGraphRequest(string subId, string resourceGroup)
        {
            var graphRequest = new AzureResourceGraphClientRequestModel();
            graphRequest.Subscriptions.Add(subId);
            if(resourceGroup != null)
            {
                // Backslashes are doubled before quotes are escaped. Reversing the order would
                // double the backslash added before each quote. For example, a'b becomes a\'b, and
                // a\b becomes a\\b.
                var escapedResourceGroup = resourceGroup.Replace("\\", "\\\\").Replace("'", "\\'");
                // Selects Linux VMs and keeps each VM's primary NIC, or its only NIC, or a row
                // with no NIC. It then left-joins that NIC's primary IP configuration and the
                // public IP address resource, so VMs without a public IP still appear with empty
                // address and fqdn. The placeholder becomes a case-insensitive resource-group
                // condition.
                graphRequest.Query = $"Resources | where type =~ 'microsoft.compute/virtualmachines' $RESOURCEGROUPSTATEMENT$ | extend nics=array_length(properties.networkProfile.networkInterfaces),     OSType = tostring(properties.storageProfile.osDisk.osType)    | mv-expand nic=properties.networkProfile.networkInterfaces     | where nics == 1 or nic.properties.primary =~ 'true' or isempty(nic)     | project vmId = id, vmName = name, location, vmSize=tostring(properties.hardwareProfile.vmSize),     nicId = tostring(nic.id) , OSType    | where OSType =~ 'Linux'    | join kind=leftouter (Resources     | where type =~ 'microsoft.network/networkinterfaces'      | extend ipConfigsCount=array_length(properties.ipConfigurations)     | mv-expand ipconfig=properties.ipConfigurations      | where ipConfigsCount == 1 or ipconfig.properties.primary =~ 'true'     | project nicId = id, publicIpId = tostring(ipconfig.properties.publicIPAddress.id))on nicId    | project-away nicId1    | summarize by vmId, vmName, location, vmSize, nicId, publicIpId, OSType    | join kind=leftouter (    Resources        | where type =~ 'microsoft.network/publicipaddresses'        | project publicIpId = id, publicIpAddress = properties.ipAddress,     fqdn = properties.dnsSettings.fqdn)on publicIpId    | project-away publicIpId1    | project vmId, vmName,  OSType, publicIpAddress, fqdn, location".Replace("$RESOURCEGROUPSTATEMENT$", $" and resourceGroup =~ '{escapedResourceGroup}' ");
            }
            else
            {
                // Removing the placeholder leaves the query covering every resource group in the
                // subscription.
                graphRequest.Query = $"Resources | where type =~ 'microsoft.compute/virtualmachines' $RESOURCEGROUPSTATEMENT$ | extend nics=array_length(properties.networkProfile.networkInterfaces),     OSType = tostring(properties.storageProfile.osDisk.osType)    | mv-expand nic=properties.networkProfile.networkInterfaces     | where nics == 1 or nic.properties.primary =~ 'true' or isempty(nic)     | project vmId = id, vmName = name, location, vmSize=tostring(properties.hardwareProfile.vmSize),     nicId = tostring(nic.id) , OSType    | where OSType =~ 'Linux'    | join kind=leftouter (Resources     | where type =~ 'microsoft.network/networkinterfaces'      | extend ipConfigsCount=array_length(properties.ipConfigurations)     | mv-expand ipconfig=properties.ipConfigurations      | where ipConfigsCount == 1 or ipconfig.properties.primary =~ 'true'     | project nicId = id, publicIpId = tostring(ipconfig.properties.publicIPAddress.id))on nicId    | project-away nicId1    | summarize by vmId, vmName, location, vmSize, nicId, publicIpId, OSType    | join kind=leftouter (    Resources        | where type =~ 'microsoft.network/publicipaddresses'        | project publicIpId = id, publicIpAddress = properties.ipAddress,     fqdn = properties.dnsSettings.fqdn)on publicIpId    | project-away publicIpId1    | project vmId, vmName,  OSType, publicIpAddress, fqdn, location".Replace("$RESOURCEGROUPSTATEMENT$", "");
            }
            return graphRequest;
        }

        /// <summary>
        /// bulds the graph request packet to get the available azure end pints exposed via HDInsights owned by the user as per their jwt
        /// </summary>
        /// <returns></returns>
        private static AzureResourceGraphClientRequestModel BuildHDInsightGraphRequest(string subId, string resourceGroup)
        {
            var graphRequest = new AzureResourceGraphClientRequestModel();
            graphRequest.Subscriptions.Add(subId);
            if (resourceGroup != null)
            {
                var escapedResourceGroup = resourceGroup.Replace("\\", "\\\\").Replace("'", "\\'");
                // Expands each cluster's connectivity endpoints and keeps only the one named SSH.
                // Its location is used as both publicIpAddress and fqdn, and the projection uses
                // the same column names as the VM query, so callers can read both results alike.
                graphRequest.Query = $"resources | where  type == 'microsoft.hdinsight/clusters' $RESOURCEGROUPSTATEMENT$ | extend  conectivity=(properties.connectivityEndpoints), OSType=tostring(properties.osType)  | mvexpand conectivity  | extend conectivitytype=(conectivity.name) | where conectivitytype=='SSH' | extend publicIpAddress=(conectivity.location) | project vmId = id, vmName = name, OSType, publicIpAddress, fqdn=publicIpAddress, location".Replace("$RESOURCEGROUPSTATEMENT$", $" and resourceGroup =~ '{escapedResourceGroup}' ");
            }
            else
            {
                graphRequest.Query = $"resources | where  type == 'microsoft.hdinsight/clusters' $RESOURCEGROUPSTATEMENT$ | extend  conectivity=(properties.connectivityEndpoints), OSType=tostring(properties.osType)  | mvexpand conectivity  | extend conectivitytype=(conectivity.name) | where conectivitytype=='SSH' | extend publicIpAddress=(conectivity.location) | project vmId = id, vmName = name, OSType, publicIpAddress, fqdn=publicIpAddress, location".Replace("$RESOURCEGROUPSTATEMENT$", "");
            }


            return graphRequest;
        }

        /// <summary>
        /// sens POST request to ARM api and returns the message body if success, and does a retry on the operation in casse of timeout, or transient errors
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private async Task<APIResultModel> SendPostToARM(string url, string jsonPayload)
        {
            var apiResult = new APIResultModel();
            try
            {
                // Both the request and its StringContent are rebuilt inside the lambda, so each
                // retry sends a fresh message with a fresh body.
                var responseMessage = await _retryPolicy.ExecuteAsync(async () => await SendMessageAsync(new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(jsonPayload, Encoding.UTF8, "application/json")
                }));

                apiResult.Message = await responseMessage.Content.ReadAsStringAsync();
                apiResult.Success = responseMessage.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                apiResult.Success = false;
                // Unwraps an AggregateException the same way SendGetToARM does, so GET and POST
                // failures surface matching messages.
                if (ex.Message.Contains("One or more errors"))
                {
                    apiResult.Message = ex.InnerException.Message;
                }
                else
                {
                    apiResult.Message = ex.Message;
                }
            }
            return apiResult;
        }

        /// <summary>
        /// The single point where requests reach the injected client. It runs inside the retry
        /// policy, so exceptions thrown here are seen by the policy first.
        /// </summary>
        private async Task<HttpResponseMessage> SendMessageAsync(HttpRequestMessage requestMessage)
        {
            var r = await _httpClient.SendAsync(requestMessage);
            return r;
        }
    }
}
