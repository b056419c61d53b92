using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Quality rating given by a support chat visitor.
    /// </summary>
    public class SupportChatRatingModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatRatingModel()
        {
        }

        /// <summary>
        /// Creates the rating contract sent by the support chat rating button.
        /// </summary>
        /// <param name="rating">Rating from 1 to 5.</param>
        /// <param name="comment">Optional visitor comment.</param>
        /// <param name="issueSolved">True/false when the visitor answered the issue solved question; null when the visitor did not answer it.</param>
        public SupportChatRatingModel(int rating, string comment, bool? issueSolved)
        {
            // Expected from 1 to 5; this constructor stores the value without checking the range.
            Rating = rating;
            Comment = comment;
            // Null means the solved question was not answered, which is different from false.
            IssueSolved = issueSolved;
        }

        /// <summary>
        /// Chat quality rating, from 1 to 5.
        /// </summary>
        [JsonPropertyName("Rating")]
        public int Rating { get; set; }

        /// <summary>
        /// Optional visitor comment.
        /// </summary>
        [JsonPropertyName("Comment")]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// True or false when the visitor answered the issue solved question; null when the visitor did not answer it.
        /// </summary>
        [JsonPropertyName("IssueSolved")]
        public bool? IssueSolved { get; set; }
    }
}
