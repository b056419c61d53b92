using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Request to send a predefined email to explicitly selected tenant IDs.
    /// </summary>
    public class TenantEmailRequest
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public TenantEmailRequest()
        {
        }

        /// <summary>
        /// Creates the request contract that tells the server which tenants should receive the predefined email.
        /// </summary>
        public TenantEmailRequest(List<string> tenantIDs, string subject, string emailBody)
        {
            // Only the listed tenant IDs receive the e-mail; the body is already escaped HTML.
            TenantIDs = tenantIDs;
            Subject = subject;
            EmailBody = emailBody;
        }

        /// <summary>
        /// Tenant IDs selected in the logged-in user's portal.
        /// </summary>
        [JsonPropertyName("TenantIDs")]
        public List<string> TenantIDs { get; set; } = new List<string>();

        /// <summary>
        /// Email subject line.
        /// </summary>
        [JsonPropertyName("Subject")]
        public string Subject { get; set; } = string.Empty;

        /// <summary>
        /// Escaped HTML email body.
        /// </summary>
        [JsonPropertyName("EmailBody")]
        public string EmailBody { get; set; } = string.Empty;
    }
}
