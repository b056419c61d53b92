/*
 * Carries an admin message's text and creation time as JSON, either deserialized through the empty
 * constructor or copied from a DBShieldClientAdminMessage.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldClientAdminMessage
{
    [JsonPropertyName("Message")]
    public string Message { get; set; } = string.Empty;
    
    [JsonPropertyName("DateCreated")]
    public DateTimeOffset DateCreated { get; set; }

    [JsonConstructor]
    public ShieldClientAdminMessage() { }

    public ShieldClientAdminMessage(DBShieldClientAdminMessage dbMessage)
    {
        // A null source throws before any field is copied.
        ArgumentNullException.ThrowIfNull(dbMessage);

        Message = dbMessage.Message;
        DateCreated = dbMessage.DateCreated;
    }
}
