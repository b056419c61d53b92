/*
 * Sends JSON requests with an optional bearer token and wraps the outcome in an APIResultModel.
 * CallGenericAsync runs SendMessageAsync through a retry policy built once in the constructor. It
 * then copies the response body and success flag into the result. Any exception that escapes the
 * retries becomes a generic failure message.
 */
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using SSHManWeb.Shared.Models;

namespace LocalClientSharedServices.Services
{
    public class HttpService : IHttpService
    {
        private readonly ILogger _logger;

        private readonly IHttpClientFactory _httpClientFactory;

        private readonly AsyncRetryPolicy<HttpResponseMessage> _retryPolicy;

        public HttpService(ILogger<HttpService> logger, IHttpClientFactory httpClient)
        {

            _logger = logger;
            _httpClientFactory = httpClient;
            HttpStatusCode[] httpStatusCodesWorthRetrying = {
                    HttpStatusCode.RequestTimeout, // 408
                    HttpStatusCode.InternalServerError, // 500
                    HttpStatusCode.BadGateway, // 502
                    HttpStatusCode.ServiceUnavailable, // 503
                    HttpStatusCode.GatewayTimeout, // 504
                    HttpStatusCode.TooManyRequests // 429
            };

            // Retries up to three times, waiting 2, 4 and 8 seconds between attempts. It retries
            // on HttpRequestException, on a TaskCanceledException at top level or nested, or on a
            // response with one of the listed status codes. One call therefore makes at most four
            // attempts with 14 seconds of waits.
            _retryPolicy = Policy
                    .Handle<HttpRequestException>()
                    .OrInner<TaskCanceledException>()
                    .OrResult<HttpResponseMessage>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))
                    .WaitAndRetryAsync(new[]
                    {
                        TimeSpan.FromSeconds(2),
                        TimeSpan.FromSeconds(4),
                        TimeSpan.FromSeconds(8),
                    });
        }

        public async Task<APIResultModel> CallGenericAsync(string url, string jsonPayload, string token,
            HttpMethod method)
        {
            var apiResult = new APIResultModel();
            try
            {
                // The lambda builds a fresh request on every attempt, as an HttpRequestMessage
                // cannot be sent twice. After the last retry, a response with a retried status
                // code is returned rather than thrown, and reaches the lines below as a failure.
                var responseMessage = await _retryPolicy.ExecuteAsync(async () => await SendMessageAsync(url, jsonPayload, token, method));

                apiResult.Message = await responseMessage.Content.ReadAsStringAsync();
                apiResult.Success = responseMessage.IsSuccessStatusCode;

                // For 401 and 403, the response headers are appended to the body after a
                // 'Headers:' line, one 'Key: values' line each.
                if (responseMessage.StatusCode == HttpStatusCode.Unauthorized || responseMessage.StatusCode == HttpStatusCode.Forbidden)
                {
                    string headers = responseMessage.Headers.Aggregate("", (current, header) => current + (header.Key + ": " + string.Join(", ", header.Value) + "\n"));
                    apiResult.Message += "\nHeaders:\n" + headers;
                }
            }
            catch (Exception e)
            {
                // Also reached when all retries end in exceptions. The caller sees only the fixed
                // message, and the details go to the log.
                _logger.LogError(e, "error calling API");
                apiResult.Success = false;
                apiResult.Message = "Error contacting server, please try again later";
            }

            return apiResult;
        }

        private async Task<HttpResponseMessage> SendMessageAsync(string url, string jsonPayload, string token, HttpMethod method)
        {
            HttpRequestMessage requestMessage = new(method, url);
            if (!string.IsNullOrWhiteSpace(jsonPayload))
            {
                requestMessage.Content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
            }
            if (!string.IsNullOrWhiteSpace(token))
            {
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }

            using var client = _httpClientFactory.CreateClient();
            return await client.SendAsync(requestMessage);
        }
    }
}
