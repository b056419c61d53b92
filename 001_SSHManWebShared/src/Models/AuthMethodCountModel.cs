/*
 * Pairs an authentication method name with a count. Method defaults to an empty string rather than
 * null, and the UnknownMethod constant supplies the label "Unknown" for callers to use.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>A per-authentication-method tally.</summary>
    public class AuthMethodCountModel
    {
        public const string UnknownMethod = "Unknown";

        public AuthMethodCountModel()
        {
        }

        public AuthMethodCountModel(string method, long count)
        {
            Method = method;
            Count = count;
        }

        [JsonPropertyName("Method")]
        public string Method { get; set; } = string.Empty;

        [JsonPropertyName("Count")]
        public long Count { get; set; }
    }
}
