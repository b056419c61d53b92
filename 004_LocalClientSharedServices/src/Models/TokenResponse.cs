/*
 * Holds an OAuth token response and derives user details from its access token. It is filled
 * either by JSON deserialization of the snake_case fields or from an MSAL AuthenticationResult,
 * which copies only the access token and expiry. TokenModel, Username and Email are computed on
 * every read and excluded from serialization. Each read of TokenModel decodes the payload again,
 * so one Username read can decode it several times.
 */
using Microsoft.Identity.Client;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LocalClientSharedServices.Models
{
    public class TokenResponse
    {
        [JsonPropertyName("token_type")]
        public string Token_type { get; set; } = string.Empty;
        [JsonPropertyName("scope")]
        public string Scope { get; set; } = string.Empty;
        [JsonPropertyName("expires_in")]
        public int expires_in { get; set; }
        [JsonPropertyName("ext_expires_in")]
        public int ext_expires_in { get; set; }
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; } = string.Empty;
        [JsonPropertyName("refresh_token")]
        public string refresh_token { get; set; } = string.Empty;
        [JsonPropertyName("expires_at")]
        public DateTime expires_at { get; set; } = DateTime.UtcNow;
        [JsonIgnore]
        public ADTokenModel TokenModel
        {
            get
            {
                // Takes the payload, the second of the dot-separated JWT parts. A token with no
                // dot, including the default empty string, throws IndexOutOfRangeException here.
                var jwt = this.AccessToken.Split('.')[1];  //encoded json
                //JWT payloads are base64url encoded, so map back to the standard base 64 alphabet
                jwt = jwt.Replace('-', '+').Replace('_', '/');
                // Example: a 22-character payload leaves mod4 at 2, so two '=' are appended to
                // reach 24. A remainder of 1 gets three '=' and still fails in FromBase64String.
                var mod4 = jwt.Length % 4;

                if (mod4 != 0)
                {
                    //base 64 padding requires a length that is divisible by 4, so pad with '='
                    //also annoyingly the native conversion function will fail if the length in unevenly divisible
                    jwt += new string('=', 4 - mod4);
                }
                var json = Encoding.UTF8.GetString(Convert.FromBase64String(jwt));
                // A payload that is the JSON literal null makes Deserialize return null, which is
                // turned into an exception.
                return JsonSerializer.Deserialize<ADTokenModel>(json) ??
                    throw new Exception("Failed to parse token model");
            }
        }
        [JsonIgnore]
        public string? Username
        {
            get
            {
                // Prefers the name claim. It falls back to given and family name joined by a space
                // only when both are present, otherwise it returns null.
                if (!String.IsNullOrWhiteSpace(TokenModel.name))
                {
                    return TokenModel.name;
                }
                if (!String.IsNullOrWhiteSpace(TokenModel.given_name) && !String.IsNullOrWhiteSpace(TokenModel.family_name))
                {
                    return TokenModel.given_name + " " + TokenModel.family_name;
                }
                return null;
            }
        }
        [JsonIgnore]
        public string? Email
        {
            get
            {
                // The EmailAddressAttribute check rejects a unique_name that is not email-shaped,
                // so such tokens give null.
                if (!String.IsNullOrWhiteSpace(TokenModel.unique_name) && new EmailAddressAttribute().IsValid(TokenModel.unique_name))
                {
                    return TokenModel.unique_name;
                }
                return null;
            }
        }

        public TokenResponse()
        {
        }
        public TokenResponse(AuthenticationResult authentication)
        {
            // Converts ExpiresOn to UTC. Token_type, Scope, refresh_token and the expiry counters
            // keep their defaults.
            this.expires_at = authentication.ExpiresOn.UtcDateTime;
            this.AccessToken = authentication.AccessToken;
        }
    }
}
