/*
 * Sends JSON requests to a backend through one shared HttpClient, wrapping every send in a Polly
 * retry policy built once in the constructor. Each public method passes CreateAndSendMessageAsync
 * a URL, an optional payload and an HTTP method inside the policy. It then turns the final
 * response or exception into a string or an APIResultModel instead of throwing. A blank url in the
 * two methods that check it is the only case that escapes as an exception.
 */
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using SSHManWeb.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SSHCertificatesClientSide.Services
{
    public class HTTPClientBackendService
    {
        private readonly HttpClient _httpClient;
        private readonly AsyncRetryPolicy<HttpResponseMessage> _retryPolicy;
        public HTTPClientBackendService(HttpClient httpClient)
        {
            _httpClient = httpClient;
            HttpStatusCode[] httpStatusCodesWorthRetrying = { HttpStatusCode.RequestTimeout, HttpStatusCode.InternalServerError, HttpStatusCode.BadGateway, HttpStatusCode.ServiceUnavailable,HttpStatusCode.GatewayTimeout };
            // Retries on HttpRequestException, on a TaskCanceledException carried as an inner
            // exception, or on one of the five status codes above, up to 3 times after the first
            // try, waiting 2^attempt seconds: 2, 4, then 8. If every try returns a retryable
            // status, the last response is handed back rather than thrown.
            _retryPolicy = Policy
                .Handle<HttpRequestException>()
                .OrInner<TaskCanceledException>()
                .OrResult<HttpResponseMessage>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))			
                .WaitAndRetryAsync(3, time => TimeSpan.FromSeconds(Math.Pow(2, time)));
        }

        public async Task<string> PostNewAADGroupPolicyAsync(string url, AADGroupPolicyModel policy)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException(nameof(url));
            try
            {
                var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    // The message is rebuilt inside the lambda on every attempt, because an
                    // HttpRequestMessage cannot be sent twice.
                    return await CreateAndSendMessageAsync(url, JsonConvert.SerializeObject(policy), HttpMethod.Post);
                });
                // The body is returned whatever the status code, and the catch below returns
                // exception text through the same string, so callers cannot tell an error from a
                // body by type.
                var result = await response.Content.ReadAsStringAsync();
                return result;
            }
            catch (Exception e)
            {
                var result = e.InnerException != null ? e.InnerException.Message : e.Message;
                return result;

            }
        }

        public async Task<APIResultModel> SendDelete(string url)
        {

            var apiResult = new APIResultModel();
            try
            {

                var responseMessage = await _retryPolicy.ExecuteAsync(async () =>
                {
                    return await CreateAndSendMessageAsync(url, null, HttpMethod.Delete);
                });

                apiResult.Message = await responseMessage.Content.ReadAsStringAsync();
                // Success follows only the final status code; the body is kept as Message either
                // way.
                apiResult.Success = responseMessage.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                apiResult.Success = false;
                apiResult.Message = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            return apiResult;
        }

        public async Task<APIResultModel> PostToBackend(string url, string jsonPayload)
        {

            var apiResult = new APIResultModel();
            try
            {
                var responseMessage = await _retryPolicy.ExecuteAsync(async () =>
                {
                    return await CreateAndSendMessageAsync(url, jsonPayload, HttpMethod.Post);
                });
                apiResult.Message = await responseMessage.Content.ReadAsStringAsync();
                apiResult.Success = responseMessage.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                apiResult.Success = false;
                apiResult.Message = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            return apiResult;
        }

        public async Task<APIResultModel> CallGetApiAsync(string url)
        {
            var apiResult = new APIResultModel();
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException(nameof(url));
            try
            {
                var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    return await CreateAndSendMessageAsync(url, null, HttpMethod.Get);
                });
                apiResult.Success = response.IsSuccessStatusCode;
                // When a failed call's reason phrase is exactly Unauthorized, the first
                // www-authenticate header value becomes the message, so the caller sees the
                // authentication challenge instead of the body.
                if(!(apiResult.Success) && response.ReasonPhrase == "Unauthorized" && response.Headers.TryGetValues("www-authenticate", out IEnumerable<string> authinfo))
                {
                    apiResult.Message = authinfo.FirstOrDefault();
                }
                // Falls back to the body when no challenge was taken or its value was blank, e.g.
                // a 500 response keeps its body text here.
                if (string.IsNullOrWhiteSpace(apiResult.Message))
                { 
                    apiResult.Message = await response.Content.ReadAsStringAsync();
                }
                return apiResult;
            }
            catch
            {
                apiResult.Success = false;
                apiResult.Message = "Error contacting server, please try again later";
                return apiResult;
            }
        }
        private async Task<HttpResponseMessage> CreateAndSendMessageAsync(string url, string jsonPayload, HttpMethod method)
        {
            var requestMessage = new HttpRequestMessage(method, url);
            // A blank payload leaves Content unset, so GET and DELETE go out with no body and no
            // content type.
            if (!string.IsNullOrWhiteSpace(jsonPayload))
                requestMessage.Content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
            var responseMessage = await _httpClient.SendAsync(requestMessage);
            return responseMessage;
        }
    }
}
