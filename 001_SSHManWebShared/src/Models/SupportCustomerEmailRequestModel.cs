using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Request from the RADIUS portal to the support ticket portal to send a support-branded e-mail.
    /// </summary>
    public class SupportCustomerEmailRequestModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportCustomerEmailRequestModel()
        {
        }

        /// <summary>
        /// Creates the e-mail request that makes the support portal send a branded support e-mail to support ticket customers.
        /// </summary>
        /// <param name="toolName">Code tool setting used to select the support-portal branding.</param>
        /// <param name="toAddresses">Recipient e-mail addresses. Empty means the support ticket services mail address and the requesting support engineer.</param>
        /// <param name="ccAddresses">Extra CC e-mail addresses from the RADIUS portal.</param>
        /// <param name="subject">E-mail subject line.</param>
        /// <param name="htmlBody">Inner HTML body to be placed inside the selected support-portal e-mail layout.</param>
        public SupportCustomerEmailRequestModel(string toolName, List<string> toAddresses, List<string> ccAddresses, string subject, string htmlBody)
        {
            // Selects which support-portal branding wraps the e-mail.
            ToolName = toolName;
            // An empty list sends to the support ticket services address and the requesting
            // engineer.
            ToAddresses = toAddresses;
            // Extra CC addresses; an empty list adds none.
            CcAddresses = ccAddresses;
            Subject = subject;
            // Only the inner body; the support portal places it inside the layout chosen by
            // ToolName.
            HtmlBody = htmlBody;
        }

        /// <summary>
        /// Code tool setting used to select the support-portal branding.
        /// </summary>
        [JsonPropertyName("ToolName")]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// Recipient e-mail addresses. Empty means the support ticket services mail address and the requesting support engineer.
        /// </summary>
        [JsonPropertyName("ToAddresses")]
        public List<string> ToAddresses { get; set; } = new List<string>();

        /// <summary>
        /// Extra CC e-mail addresses from the RADIUS portal. Empty if no extra CC addresses were given.
        /// </summary>
        [JsonPropertyName("CcAddresses")]
        public List<string> CcAddresses { get; set; } = new List<string>();

        /// <summary>
        /// E-mail subject line.
        /// </summary>
        [JsonPropertyName("Subject")]
        public string Subject { get; set; } = string.Empty;

        /// <summary>
        /// Inner HTML body to be placed inside the selected support-portal e-mail layout.
        /// </summary>
        [JsonPropertyName("HtmlBody")]
        public string HtmlBody { get; set; } = string.Empty;
    }
}
