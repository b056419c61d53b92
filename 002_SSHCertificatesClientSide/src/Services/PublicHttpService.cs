/*
 * Sends POST and GET requests through a shared HttpClient with the same retry rules as
 * HTTPClientBackendService: up to 3 retries, waiting 2, 4 and 8 seconds, on request errors, an
 * inner TaskCanceledException or the five listed status codes. Both public methods build a fresh
 * request for each attempt through CreateAndSendMessageAsync. They report the outcome as an
 * APIResultModel rather than throwing, except for a blank url passed to CallGetApiAsync.
 */
using Polly;
using Polly.Retry;
using SSHManWeb.Shared.Models;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SSHCertificatesClientSide.Services
{
    public class PublicHttpService
    {
        private readonly HttpClient _httpClient;
        private readonly AsyncRetryPolicy<HttpResponseMessage> _retryPolicy;
        public PublicHttpService(HttpClient httpClient)
        {
            _httpClient = httpClient;
            HttpStatusCode[] httpStatusCodesWorthRetrying = { HttpStatusCode.RequestTimeout, HttpStatusCode.InternalServerError, HttpStatusCode.BadGateway, HttpStatusCode.ServiceUnavailable, HttpStatusCode.GatewayTimeout };
            _retryPolicy = Policy
                .Handle<HttpRequestException>()
                .OrInner<TaskCanceledException>()
                .OrResult<HttpResponseMessage>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))
                .WaitAndRetryAsync(3, time => TimeSpan.FromSeconds(Math.Pow(2, time)));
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
                // Success reflects the last response's status, so after the retries run out on,
                // say, a 503, it is false while Message holds that 503 body.
                apiResult.Success = responseMessage.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                apiResult.Success = false;
                // Prefers the inner exception's text. A top-level message matching the HttpClient
                // resend error is swapped for a readable one, and any other message is passed
                // through.
                if (e.InnerException != null)
                    apiResult.Message = e.InnerException.Message;
                else if(e.Message.Equals("The request message was already sent. Cannot send the same request message multiple times."))
                    apiResult.Message = "Error contacting Server Please try again later";
                else
                    apiResult.Message = e.Message;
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
                // Unlike the backend service, there is no www-authenticate handling here, so
                // Message is filled from the body whenever it is still blank.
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
            // A GET passes null, so no Content is attached.
            if(!string.IsNullOrWhiteSpace(jsonPayload))
                requestMessage.Content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
            var responseMessage = await _httpClient.SendAsync(requestMessage);
            return responseMessage;
        }
    }
}
