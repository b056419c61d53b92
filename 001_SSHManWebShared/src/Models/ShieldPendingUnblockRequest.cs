/*
 * Maps a DBShieldSecurityTokenUnblockRequest to a JSON view. A null requester is replaced with an
 * empty string, and the requester PIN check is reduced to a flag.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldPendingUnblockRequest
    {
        [JsonPropertyName("RequestID")]
        public string RequestID { get; set; } = string.Empty;
        [JsonPropertyName("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;
        [JsonPropertyName("SecurityTokenType")]
        public string SecurityTokenType { get; set; } = string.Empty;
        [JsonPropertyName("Requester")]
        public string Requester { get; set; } = string.Empty;
        [JsonPropertyName("DateRequested")]
        public DateTimeOffset DateRequested { get; set; }
        [JsonPropertyName("RequiresRequesterPin")]
        public bool RequiresRequesterPin { get; set; }
        [JsonConstructor]
        public ShieldPendingUnblockRequest() { }
        public ShieldPendingUnblockRequest(DBShieldSecurityTokenUnblockRequest unblockRequest)
        {
            ArgumentNullException.ThrowIfNull(unblockRequest, nameof(unblockRequest));
            RequestID = unblockRequest.RequestID;
            SerialNumber = unblockRequest.SerialNumber;
            SecurityTokenType = unblockRequest.SecurityTokenType;
            // The ?? fallback keeps Requester non-null, in line with its non-nullable declaration,
            // so the JSON shows "" instead of null.
            Requester = unblockRequest.Requester ?? string.Empty;
            DateRequested = unblockRequest.DateRequested;
            // Only the boolean result of HasRequesterPin() is carried; nothing else from the
            // source about the requester PIN is copied.
            RequiresRequesterPin = unblockRequest.HasRequesterPin();
        }
    }
}
