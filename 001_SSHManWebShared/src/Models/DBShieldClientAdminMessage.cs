/*
 * Holds an admin-facing message with its author and resolution state; a new instance gets a GUID
 * ID and creation time, and Resolve marks it done with who resolved it and when.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldClientAdminMessage
    {
        [JsonPropertyName("ID")]
        [StringLength(40)]
        public string ID { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("Message")]
        [StringLength(500)]
        public string Message { get; set; } = string.Empty;

        [JsonPropertyName("CreatedBy")]
        [StringLength(256)]
        public string CreatedBy { get; set; } = string.Empty;

        [JsonPropertyName("DateCreated")]
        public DateTimeOffset DateCreated { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("IsResolved")]
        public bool IsResolved { get; set; }

        [JsonPropertyName("ResolvedBy")]
        [StringLength(256)]
        public string ResolvedBy { get; set; } = string.Empty;

        [JsonPropertyName("DateResolved")]
        public DateTimeOffset? DateResolved { get; set; }

        /// <summary>
        /// Marked for System.Text.Json, so deserialization uses this constructor and then replaces
        /// the generated GUID and timestamp with stored values.
        /// </summary>
        [JsonConstructor]
        public DBShieldClientAdminMessage()
        {
        }

        public DBShieldClientAdminMessage(string message, string createdBy)
        {
            Message = message;
            CreatedBy = createdBy;
        }

        /// <summary>
        /// Sets all three resolution fields together; calling it again overwrites the earlier
        /// resolver and date, and this class offers no way back to unresolved.
        /// </summary>
        public void Resolve(string resolvedBy, DateTimeOffset dateResolved)
        {
            IsResolved = true;
            ResolvedBy = resolvedBy;
            DateResolved = dateResolved;
        }
    }
}
