using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Contact e-mail address given by an anonymous support chat visitor.
    /// </summary>
    public class SupportChatContactEmailModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatContactEmailModel()
        {
        }

        /// <summary>
        /// Creates the contact-e-mail contract sent by the support chat submit dialog.
        /// </summary>
        public SupportChatContactEmailModel(string email, string name)
        {
            // Email is empty when the visitor gave no valid address; Name may then be empty too.
            Email = email;
            // Arguments are stored as given, so null replaces the empty defaults.
            Name = name;
        }

        /// <summary>
        /// Contact e-mail address entered by the visitor.
        /// Empty if the visitor did not enter a valid contact address.
        /// </summary>
        [JsonPropertyName("Email")]
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// Display name entered by the visitor. May be empty if the visitor did not enter a valid contact address.
        /// </summary>
        [JsonPropertyName("Name")]
        public string Name { get; set; } = string.Empty;
    }
}
