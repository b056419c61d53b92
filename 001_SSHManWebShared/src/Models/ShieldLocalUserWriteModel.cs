/*
 * Carries the username, subscription and password to write for a local user, with data annotations
 * for validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldLocalUserWriteModel
    {
        /// <summary>
        /// Required and StringLength(128) take effect only when a validator runs them, such as
        /// model binding; deserialization alone does not enforce them.
        /// </summary>
        [Required]
        [StringLength(128)]
        [JsonPropertyName("Username")]
        public string Username { get; set; } = string.Empty;
        [Required]
        [StringLength(128)]
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;
        /// <summary>
        /// Not marked Required, so an empty password passes validation; only its length is capped,
        /// at 400.
        /// </summary>
        [JsonPropertyName("Password")]
        [StringLength(400)]
        public string Password { get; set; } = string.Empty;
        [JsonConstructor]
        public ShieldLocalUserWriteModel() { }
        public ShieldLocalUserWriteModel(string username, string subscriptionID, string password)
        {
            Username = username;
            SubscriptionID = subscriptionID;
            Password = password;
        }
    }
}
