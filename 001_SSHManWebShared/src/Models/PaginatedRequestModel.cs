/*
 * Wraps a request payload with paging data: page size, page number and a last-page flag.
 * Constructors that omit the page size keep the 10,000 default, and PageNumber stays 0 and
 * IsLastPage false unless the full constructor sets them.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class PaginatedRequestModel<T>
    {
        [JsonPropertyName("PageSize")]
        public int PageSize { get; set; } = 10000; //default to 10,000 for the first batch, next page size will come from the server

        public PaginatedRequestModel()
        {
        }

        public PaginatedRequestModel(int pageSize, int pageNumber, bool isLastPage, T payload)
        {
            PageSize = pageSize;
            PageNumber = pageNumber;
            IsLastPage = isLastPage;
            Request = payload;
        }
        /// <summary>
        /// Sets only the size and payload, leaving PageNumber 0 and IsLastPage false.
        /// </summary>
        public PaginatedRequestModel(int pageSize, T payload)
        {
            PageSize = pageSize;
            Request = payload;
        }

        public PaginatedRequestModel(T payload)
        {
            Request = payload;
        }

        [JsonPropertyName("PageNumber")]
        public int PageNumber { get; set; }

        [JsonPropertyName("Request")]
        public T Request { get; set; }

        [JsonPropertyName("IsLastPage")]
        public bool IsLastPage { get; set; }
    }
    

}
