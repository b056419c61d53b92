/*
 * Maps the JSON payload of a JWT access token onto properties named after its claims.
 * TokenResponse.TokenModel decodes the token's middle segment and deserializes it into this type.
 * Username and Email then read the name claims from it. String claims default to empty and amr
 * defaults to an empty array, so a claim missing from the payload keeps that default rather than
 * null.
 */
using System.Text.Json.Serialization;

namespace LocalClientSharedServices.Models
{
    public class ADTokenModel
    {
        /// <summary>
        /// Audience
        /// </summary>
        [JsonPropertyName("aud")]
        public string aud { get; set; } = string.Empty;
        /// <summary>
        /// Issuer
        /// </summary>
        [JsonPropertyName("iss")]
        public string iss { get; set; } = string.Empty;
        /// <summary>
        /// Issued-at time as a JWT numeric date, in seconds since the Unix epoch. It is held as an
        /// int, so a value outside int range makes deserialization throw.
        /// </summary>
        [JsonPropertyName("iat")]
        public int iat { get; set; }
        /// <summary>
        /// Not-before time, in the same seconds-since-epoch form as iat and exp.
        /// </summary>
        [JsonPropertyName("nbf")]
        public int nbf { get; set; }
        /// <summary>
        /// Expiration time
        /// </summary>
        [JsonPropertyName("exp")]
        public int exp { get; set; }
        [JsonPropertyName("acr")]
        public string acr { get; set; } = string.Empty;
        [JsonPropertyName("aio")]
        public string aio { get; set; } = string.Empty;
        /// <summary>
        /// Value array "pwd"
        /// </summary>
        [JsonPropertyName("amr")]
        public string[] amr { get; set; } = [];
        /// <summary>
        /// Application/Client Id
        /// </summary>
        [JsonPropertyName("appid")]
        public string appid { get; set; } = string.Empty;
        [JsonPropertyName("appidacr")]
        public string appidacr { get; set; } = string.Empty;
        /// <summary>
        /// e.g. "Jones" 
        /// </summary>
        [JsonPropertyName("family_name")]
        public string family_name { get; set; } = string.Empty;
        [JsonPropertyName("given_name")]
        public string given_name { get; set; } = string.Empty;
        [JsonPropertyName("ipaddr")]
        public string ipaddr { get; set; } = string.Empty;
        [JsonPropertyName("name")]
        public string name { get; set; } = string.Empty;
        /// <summary>
        /// TokenResponse.Email returns this only when it validates as an email address.
        /// </summary>
        [JsonPropertyName("unique_name")]
        public string unique_name { get; set; } = string.Empty;
    }

}
