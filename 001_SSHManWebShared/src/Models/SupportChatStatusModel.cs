using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Current support chat state needed by the browser to restore app behavior after a page refresh.
    /// </summary>
    public class SupportChatStatusModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatStatusModel()
        {
        }

        /// <summary>
        /// Creates the status contract returned by the support API.
        /// </summary>
        /// <param name="publicTicketNumber">Public ticket number, or 0 when the conversation is still only an application placeholder.</param>
        /// <param name="chatState">Current public chat state.</param>
        /// <param name="engineerFirstName">Current public support engineer first name, or empty if not known.</param>
        /// <param name="contactEmailMasked">Masked contact e-mail that may be displayed to the browser, or empty if a contact address was not given.</param>
        /// <param name="contactEmailVerified">True if the contact e-mail has been verified.</param>
        /// <param name="isAnonymous">True for public chat, false for portal badge chat of a recognized user.</param>
        /// <param name="canRate">True if the visitor is allowed to send a quality rating.</param>
        /// <param name="canEmailTranscript">True if the visitor may request a conversation copy while the conversation is open.</param>
        /// <param name="canTypeTranscriptAddress">True if the visitor can type another transcript e-mail address, or false if a fixed address is shown instead.</param>
        /// <param name="canAttachFiles">True if the visitor may attach support files while the conversation is open.</param>
        /// <param name="askForContactEmail">True if the status conversation is at the point where the user is asked for a contact e-mail address.</param>
        /// <param name="awaitingCopilotReply">True when at least one visitor message is waiting for a Copilot reply.</param>
        public SupportChatStatusModel(long publicTicketNumber, SupportChatState chatState, string engineerFirstName, string contactEmailMasked, bool contactEmailVerified, bool isAnonymous, bool canRate, bool canEmailTranscript, bool canTypeTranscriptAddress, bool canAttachFiles, bool askForContactEmail, bool awaitingCopilotReply)
        {
            // Zero marks a placeholder conversation that has no public ticket yet.
            PublicTicketNumber = publicTicketNumber;
            // Together with the flags below, this lets the browser rebuild the chat view after a
            // page refresh.
            ChatState = chatState;
            EngineerFirstName = engineerFirstName;
            // Only the masked form crosses to the browser, for example k***@gmail.com, never the
            // full address.
            ContactEmailMasked = contactEmailMasked;
            ContactEmailVerified = contactEmailVerified;
            // False means a recognized portal user chatting from the badge.
            IsAnonymous = isAnonymous;
            CanRate = canRate;
            // The transcript and attachment flags apply only while the conversation is open.
            CanEmailTranscript = canEmailTranscript;
            // When false the browser shows the fixed address and must not show or submit a
            // Copilot-provided one.
            CanTypeTranscriptAddress = canTypeTranscriptAddress;
            CanAttachFiles = canAttachFiles;
            // Set only at the step where the visitor is asked for a contact address.
            AskForContactEmail = askForContactEmail;
            // True while any visitor message still waits for a Copilot reply.
            AwaitingCopilotReply = awaitingCopilotReply;
        }

        /// <summary>
        /// Public ticket number, or 0 when the conversation is still only an application placeholder.
        /// </summary>
        [JsonPropertyName("PublicTicketNumber")]
        public long PublicTicketNumber { get; set; }

        /// <summary>
        /// Current public chat state.
        /// </summary>
        [JsonPropertyName("ChatState")]
        public SupportChatState ChatState { get; set; }

        /// <summary>
        /// Current public support engineer first name shown in the open conversation, or empty if not known.
        /// </summary>
        [JsonPropertyName("EngineerFirstName")]
        public string EngineerFirstName { get; set; } = string.Empty;

        /// <summary>
        /// Masked contact e-mail that may be displayed to the browser, or empty if a contact address was not given.
        /// Example: k***@gmail.com.
        /// </summary>
        [JsonPropertyName("ContactEmailMasked")]
        public string ContactEmailMasked { get; set; } = string.Empty;

        /// <summary>
        /// True if the contact e-mail has been verified.
        /// </summary>
        [JsonPropertyName("ContactEmailVerified")]
        public bool ContactEmailVerified { get; set; }

        /// <summary>
        /// True for public chat, false for portal badge chat of a recognized user.
        /// </summary>
        [JsonPropertyName("IsAnonymous")]
        public bool IsAnonymous { get; set; }

        /// <summary>
        /// True if the visitor is allowed to send a quality rating.
        /// </summary>
        [JsonPropertyName("CanRate")]
        public bool CanRate { get; set; }

        /// <summary>
        /// True if the visitor is allowed to request a support conversation copy while the conversation is open.
        /// </summary>
        [JsonPropertyName("CanEmailTranscript")]
        public bool CanEmailTranscript { get; set; }

        /// <summary>
        /// True if the browser can show and submit a typed transcript e-mail address.
        /// False means that a fixed transcript address is shown instead and the Copilot-provided address must not be shown or submitted.
        /// </summary>
        [JsonPropertyName("CanTypeTranscriptAddress")]
        public bool CanTypeTranscriptAddress { get; set; }

        /// <summary>
        /// True if the visitor may attach support files while the conversation is open.
        /// </summary>
        [JsonPropertyName("CanAttachFiles")]
        public bool CanAttachFiles { get; set; }

        /// <summary>
        /// True if the status conversation is at the point where the user is asked for a contact e-mail address.
        /// </summary>
        [JsonPropertyName("AskForContactEmail")]
        public bool AskForContactEmail { get; set; }

        /// <summary>
        /// True when at least one visitor message is waiting for a Copilot reply.
        /// </summary>
        [JsonPropertyName("AwaitingCopilotReply")]
        public bool AwaitingCopilotReply { get; set; }
    }
}
