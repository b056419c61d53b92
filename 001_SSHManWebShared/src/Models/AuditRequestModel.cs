namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A page of audit logs between two dates; a missing date leaves that end open.
    /// </summary>
    public class AuditRequestModel
    {
        public AuditRequestModel() { }

        /// <summary>
        /// The same date range as the given request, on another page.
        /// </summary>
        public AuditRequestModel(AuditRequestModel request, int pageNumber)
        {
            DateFrom = request.DateFrom;
            DateTo = request.DateTo;
            PageNumber = pageNumber;
        }

        /// <summary>
        /// The same page as the given request, over another date range.
        /// </summary>
        public AuditRequestModel(AuditRequestModel request, DateTime dateFrom, DateTime dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
            PageNumber = request.PageNumber;
        }

        [JsonPropertyName("DateFrom")]
        public DateTime? DateFrom { get; set; }

        [JsonPropertyName("DateTo")]
        public DateTime? DateTo { get; set; }

        [JsonPropertyName("PageNumber")]
        public int PageNumber { get; set; }
    }
}
