using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Result of waiting for the next visitor-visible chat messages.
    /// KeepWaiting is true only when the wait timeout expires.
    /// </summary>
    public class SupportChatWaitResultModel
    {
        /// <summary>
        /// Empty constructor used by the JSON serializer.
        /// </summary>
        public SupportChatWaitResultModel()
        {
        }

        /// <summary>
        /// Creates the wait-result contract returned by the support API endpoints.
        /// </summary>
        /// <param name="messages">Visible messages created after the requested message number in the displayed engineer conversation.</param>
        /// <param name="keepWaiting">True if the client should start another wait request after a timeout.</param>
        /// <param name="chatState">Current public conversation state.</param>
        public SupportChatWaitResultModel(List<SupportChatMessageModel> messages, bool keepWaiting, SupportChatState chatState)
        {
            // The list is taken as given, not copied, so a null argument leaves Messages null
            // instead of the empty default.
            Messages = messages;
            // Only a timed-out wait sets this; returned messages or a closing point end the long
            // poll.
            KeepWaiting = keepWaiting;
            // State after the returned messages, so the client can apply the messages first and
            // then the state.
            ChatState = chatState;
        }

        /// <summary>
        /// Messages created after the last received message number in the conversation state shown to the visitor when the client started waiting.
        /// Empty if a wait timeout expired without new messages.
        /// </summary>
        [JsonPropertyName("Messages")]
        public List<SupportChatMessageModel> Messages { get; set; } = new List<SupportChatMessageModel>();

        /// <summary>
        /// True if the long-poll timeout expired and the browser should start another wait request.
        /// It is false when visible new messages or a closing point have been returned.
        /// </summary>
        [JsonPropertyName("KeepWaiting")]
        public bool KeepWaiting { get; set; }

        /// <summary>
        /// Current public chat state after the returned messages.
        /// </summary>
        [JsonPropertyName("ChatState")]
        public SupportChatState ChatState { get; set; }
    }
}
