using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Result of sending one tenant email message.
    /// </summary>
    public class TenantEmailResult
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public TenantEmailResult()
        {
        }

        /// <summary>
        /// Creates one send result for an explicitly requested tenant ID.
        /// </summary>
        public TenantEmailResult(string tenantID, string subscriptionID, bool success, string message)
        {
            // InstanceURL is not set here and stays empty unless set later.
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            // True only if the e-mail web API accepted the send; Message gives the reason either
            // way.
            Success = success;
            Message = message;
        }

        /// <summary>
        /// Tenant ID that was requested.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        /// <summary>
        /// Subscription ID whose email instance was used.
        /// </summary>
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        /// <summary>
        /// The email instance URL that processed the requested tenants.
        /// </summary>
        [JsonPropertyName("InstanceURL")]
        public string InstanceURL { get; set; } = string.Empty;

        /// <summary>
        /// True if sending was accepted by the email web API.
        /// </summary>
        [JsonPropertyName("Success")]
        public bool Success { get; set; }

        /// <summary>
        /// Reason for the result. For example: sent successfully, tenant not found, or email API failure.
        /// </summary>
        [JsonPropertyName("Message")]
        public string Message { get; set; } = string.Empty;
    }

    /// <summary>
    /// Summary of a tenant email batch.
    /// </summary>
    public class TenantEmailSendSummary
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public TenantEmailSendSummary()
        {
        }

        /// <summary>
        /// Creates a summary of requested tenant sends and local lookup failures.
        /// </summary>
        public TenantEmailSendSummary(List<TenantEmailResult> results, List<string> tenantIDsNotFound, List<string> instanceErrors)
        {
            // Results holds resolved tenants only; unknown IDs and unreachable instances are
            // listed apart.
            Results = results;
            TenantIDsNotFound = tenantIDsNotFound;
            InstanceErrors = instanceErrors;
        }

        /// <summary>
        /// Results for successfully resolved tenant IDs.
        /// </summary>
        [JsonPropertyName("Results")]
        public List<TenantEmailResult> Results { get; set; } = new List<TenantEmailResult>();

        /// <summary>
        /// Requested tenant IDs that local management API did not know about.
        /// </summary>
        [JsonPropertyName("TenantIDsNotFound")]
        public List<string> TenantIDsNotFound { get; set; } = new List<string>();

        /// <summary>
        /// Email instance URLs that could not be contacted while looking up selected tenant IDs.
        /// </summary>
        [JsonPropertyName("InstanceErrors")]
        public List<string> InstanceErrors { get; set; } = new List<string>();
    }
}
