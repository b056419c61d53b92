using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Result returned after a support chat visitor submits a quality rating.
    /// </summary>
    public class SupportChatRatingResultModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatRatingResultModel()
        {
        }

        /// <summary>
        /// Creates the rating result contract returned by the support chat rating endpoint.
        /// </summary>
        /// <param name="reviewInviteUrl">The visitor's private Capterra review invitation link, or empty if no link is available.</param>
        /// <param name="thankYouText">The optional visible chat result. Empty if the client should just send the normal acknowledgement prompt for the rating.</param>
        public SupportChatRatingResultModel(string reviewInviteUrl, string thankYouText)
        {
            // Empty when no private review invitation link is available, so the client shows no
            // review link.
            ReviewInviteUrl = reviewInviteUrl;
            // Empty tells the client to send the normal acknowledgement prompt for the rating
            // instead.
            ThankYouText = thankYouText;
        }

        /// <summary>
        /// The visitor's private Capterra review invitation link, or empty if no link is available.
        /// </summary>
        [JsonPropertyName("ReviewInviteUrl")]
        public string ReviewInviteUrl { get; set; } = string.Empty;

        /// <summary>
        /// The optional visible chat result. Empty if the client should just send the normal acknowledgement prompt for the rating.
        /// </summary>
        [JsonPropertyName("ThankYouText")]
        public string ThankYouText { get; set; } = string.Empty;
    }
}
