/*
 * Describes one service instance: its URL, location, name, whether it is shared, two extra service
 * URLs, a full flag and a subscription count.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBServiceLocation
    {
        [JsonPropertyName("InstanceURL")]
        public string InstanceURL { get; set; }

        [JsonPropertyName("InstanceLocation")]
        public string InstanceLocation { get; set; }

        [JsonPropertyName("InstanceName")]
        public string InstanceName { get; set; }

        [JsonPropertyName("IsShared")]
        public bool IsShared { get; set; }

        /// <summary>
        /// Both extra URLs default to empty rather than null.
        /// </summary>
        [JsonPropertyName("ServiceURL1")]
        public string ServiceURL1 { get; set; } = string.Empty;

        [JsonPropertyName("ServiceURL2")]
        public string ServiceURL2 { get; set; } = string.Empty;

        /// <summary>
        /// Nothing here links IsFull to NumberOfSubscriptions, so each one is set independently.
        /// </summary>
        [JsonPropertyName("IsFull")]
        public bool IsFull { get; set; }

        [JsonPropertyName("NumberOfSubscriptions")]
        public int NumberOfSubscriptions { get; set; }
        public DBServiceLocation()
        {

        }
    }
}
