using System.Net;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Result of a binary file-download API call.
    /// Always pair with an 'await using' block so the underlying <see cref="HttpResponseMessage"/>
    /// is disposed once the stream has been consumed.
    /// </summary>
    public class APIDownloadResultModel : IAsyncDisposable
    {
        /// <summary>
        /// Null for failure results. It is disposed after Content.
        /// </summary>
        private readonly IDisposable? _responseToDispose;

        /// <summary>Creates a failed result. No underlying response to dispose.</summary>
        public APIDownloadResultModel(string errorMessage) : this(errorMessage, null)
        {
        }

        /// <summary>Content-Type reported by the server. Empty when not provided.</summary>
        public string ContentType { get; } = string.Empty;

        /// <summary>Creates a failed result with an HTTP status code. No underlying response to dispose.</summary>
        public APIDownloadResultModel(string errorMessage, HttpStatusCode? statusCode)
        {
            Success = false;
            Message = errorMessage;
            StatusCode = statusCode;
        }

        /// <summary>Creates a successful result wrapping the supplied stream and disposable.</summary>
        public APIDownloadResultModel(Stream content, IDisposable responseToDispose) : this(content, responseToDispose, string.Empty)
        {
        }

        /// <summary>Creates a successful result wrapping the supplied stream/disposable and recording the response Content-Type.</summary>
        public APIDownloadResultModel(Stream content, IDisposable responseToDispose, string contentType)
        {
            Success = true;
            Message = string.Empty;
            Content = content;
            ContentType = contentType;
            _responseToDispose = responseToDispose;
        }

        public bool Success { get; }
        public string Message { get; }
        public HttpStatusCode? StatusCode { get; }

        /// <summary>The downloaded bytes. Null when <see cref="Success"/> is false.</summary>
        public Stream? Content { get; }

        /// <summary>
        /// Disposes Content first, then the response that produced it. Failure results have
        /// neither, so only SuppressFinalize runs.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (Content != null)
                await Content.DisposeAsync();
            _responseToDispose?.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
