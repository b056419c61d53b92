using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Transcript e-mail address typed by an anonymous support chat visitor, or empty if the fixed transcript address should be used.
    /// </summary>
    public class SupportChatTranscriptEmailModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatTranscriptEmailModel()
        {
        }

        /// <summary>
        /// Creates the transcript-e-mail contract sent by the support chat transcript dialog.
        /// </summary>
        public SupportChatTranscriptEmailModel(string email)
        {
            // An empty value asks the server to use the fixed transcript address instead of a
            // typed one.
            Email = email;
        }

        /// <summary>
        /// E-mail address typed by the visitor for the transcript message.
        /// Empty if the visitor did not enter a valid e-mail address and the server should use the fixed transcript address.
        /// </summary>
        [JsonPropertyName("Email")]
        public string Email { get; set; } = string.Empty;
    }
}
