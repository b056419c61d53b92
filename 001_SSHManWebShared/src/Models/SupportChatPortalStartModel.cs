using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Request body used when opening portal chat from the badge endpoint.
    /// </summary>
    public class SupportChatPortalStartModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatPortalStartModel()
        {
        }

        /// <summary>
        /// Creates the start request sent by the portal support badge.
        /// </summary>
        /// <param name="pageUrl">Current Entra group portal page URL used by the badge menu, wizard pages, or empty when not available.</param>
        public SupportChatPortalStartModel(string pageUrl)
        {
            // Empty when the badge has no current page URL.
            PageUrl = pageUrl;
        }

        /// <summary>
        /// Current Entra group portal page URL used by the badge menu, wizard pages, or empty when not available.
        /// </summary>
        [JsonPropertyName("PageUrl")]
        public string PageUrl { get; set; } = string.Empty;
    }
}
