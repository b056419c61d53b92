/*
 * Maps a token response whose JSON uses snake_case names such as access_token and expires_on.
 * Expiry and not-before stay as strings and are not parsed.
 */
using System.Net.Http.Headers;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class TokenModel
    {
        public TokenModel()
        {
        }

        /// <summary>
        /// Sets only the token and its expiry; token type, not-before and resource stay null.
        /// </summary>
        public TokenModel(string token, string expireDate)
        {
            Access_token = token;
            Expires_on = expireDate;
        }

        [JsonPropertyName("access_token")]
        public string Access_token { get; set; }

        [JsonPropertyName("token_type")]
        public string Token_type { get; set; }

        [JsonPropertyName("not_before")]
        public string NotBefore { get; set; }

        [JsonPropertyName("expires_on")]
        public string Expires_on { get; set; }

        [JsonPropertyName("resource")]
        public string Resource { get; set; }
    }
}
