/*
 * Carries a directory user's UPN and first and last names as three plain strings.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A directory user's name details.
    /// </summary>
    public class GraphUserDetailsModel
    {
        [JsonPropertyName("UPN")]
        public string UPN { get; set; }

        [JsonPropertyName("FirstName")]
        public string FirstName { get; set; }

        [JsonPropertyName("LastName")]
        public string LastName { get; set; }
    }
}
