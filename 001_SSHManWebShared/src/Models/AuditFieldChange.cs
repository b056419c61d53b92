/*
 * Records one changed field as a name with its old and new values, all as strings; JsonConstructor
 * makes deserialization use the empty constructor and then set the three nullable properties.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AuditFieldChange
    {
        [JsonConstructor]
        public AuditFieldChange()
        {
        }

        public AuditFieldChange(string field, string oldValue, string newValue)
        {
            Field = field;
            OldValue = oldValue;
            NewValue = newValue;
        }

        [JsonPropertyName("Field")]
        public string? Field { get; set; }

        [JsonPropertyName("OldValue")]
        public string? OldValue { get; set; }

        [JsonPropertyName("NewValue")]
        public string? NewValue { get; set; }
    }
}
