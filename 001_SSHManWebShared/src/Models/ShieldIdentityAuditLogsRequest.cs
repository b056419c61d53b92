/*
 * Request body for one page of identity audit logs in a category and date range, with a cap on the
 * number of records per request.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldIdentityAuditLogsRequest
{
    /// <summary>
    /// Default value for MaxNumberOfRecords.
    /// </summary>
    public const int MaxIdentityAuditLogRecords = 5000;
    public const int MaxIdentityAuditLogDepth = 50000;

    [JsonPropertyName("Category")]
    public ShieldIdentityAuditLogCategory Category { get; set; }

    [JsonPropertyName("DateFrom")]
    public DateTimeOffset DateFrom { get; set; }
    [JsonPropertyName("DateTo")]
    public DateTimeOffset DateTo { get; set; }
    [JsonPropertyName("MaxNumberOfRecords")]
    public int MaxNumberOfRecords { get; set; } = MaxIdentityAuditLogRecords;
    [JsonPropertyName("PageNumber")]
    public int PageNumber { get; set; }
    [JsonConstructor]
    public ShieldIdentityAuditLogsRequest()
    {
        // Only the JSON constructor sets this default window, from 30 days before now to one day
        // after now in UTC, so records stamped later today still fall inside; the full constructor
        // takes its dates as given.
        DateFrom = DateTimeOffset.UtcNow.AddDays(-30);
        DateTo = DateTimeOffset.UtcNow.AddDays(1);
    }

    public ShieldIdentityAuditLogsRequest(ShieldIdentityAuditLogCategory category, DateTimeOffset dateFrom, DateTimeOffset dateTo, int maxNumberOfRecords, int pageNumber)
    {
        Category = category;
        DateFrom = dateFrom;
        DateTo = dateTo;
        MaxNumberOfRecords = maxNumberOfRecords;
        PageNumber = pageNumber;
    }
}
