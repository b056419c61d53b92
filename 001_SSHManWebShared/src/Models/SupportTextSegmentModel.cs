using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// One visible text part of a support chat message.
    /// A segment is either plain text or an URL that can be shown as a link.
    /// </summary>
    public class SupportTextSegmentModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportTextSegmentModel()
        {
        }

        /// <summary>
        /// Creates one formatted part of a support message.
        /// </summary>
        /// <param name="isLink">False if Text should be shown as plain text, true if Url should be shown as a link.</param>
        /// <param name="text">Visible text of the segment. If IsLink is false, this is the whole visible text. If IsLink is true and Url is empty, this may contain the full URL.</param>
        /// <param name="url">Full hyperlink URL. Always empty if IsLink is false.</param>
        public SupportTextSegmentModel(bool isLink, string text, string url)
        {
            // When false, Url is always empty and only Text is shown.
            IsLink = isLink;
            // For a link with an empty Url, Text may carry the full URL, which the browser may
            // shorten keeping both ends.
            Text = text;
            Url = url;
        }

        /// <summary>
        /// False if Text should be shown as plain text, true if Url should be shown as a link.
        /// </summary>
        [JsonPropertyName("IsLink")]
        public bool IsLink { get; set; }

        /// <summary>
        /// Visible text of the segment.
        /// If IsLink is false, this is the whole visible text for this part.
        /// If IsLink is true and Url is empty, this may contain the full URL and the browser may shorten it while preserving the beginning and end.
        /// </summary>
        [JsonPropertyName("Text")]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// Full hyperlink URL.
        /// Always empty if IsLink is false.
        /// </summary>
        [JsonPropertyName("Url")]
        public string Url { get; set; } = string.Empty;
    }
}
