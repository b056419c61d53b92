/*
 * Represents a local user account as JSON: who manages it, when its password expires, the
 * locations it is missing from, and flags for password retrieval and creation.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldLocalUserModel
    {
        [JsonPropertyName("Username")]
        public string Username { get; set; } = string.Empty;
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;
        [JsonPropertyName("ManagedBy")]
        public string ManagedBy { get; set; } = string.Empty;
        [JsonPropertyName("PasswordExpiryDate")]
        public DateTimeOffset? PasswordExpiryDate { get; set; } = null;
        [JsonPropertyName("MissingFromLocations")]
        public List<string> MissingFromLocations { get; set; } = new();
        [JsonPropertyName("CanRetrievePassword")]
        public bool CanRetrievePassword { get; set; } = false;
        [JsonPropertyName("WasCreated")]
        public bool WasCreated { get; set; } = false;
        /// <summary>
        /// Computed and left out of the JSON. Any ManagedBy other than exactly "NetworkAdmin"
        /// counts as self-service, including an empty value or "networkadmin", because the
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        [JsonIgnore]
        public bool IsSelfServiceUser => !string.Equals(ManagedBy, "NetworkAdmin", StringComparison.Ordinal);
        [JsonConstructor]
        public ShieldLocalUserModel() { }
        /// <summary>
        /// Leaves MissingFromLocations empty and WasCreated false; those change only through their
        /// setters or the JSON.
        /// </summary>
        public ShieldLocalUserModel(string username, string subscriptionID, string managedBy, DateTimeOffset? passwordExpiryDate, bool canRetrievePassword)
        {
            Username = username;
            SubscriptionID = subscriptionID;
            ManagedBy = managedBy;
            PasswordExpiryDate = passwordExpiryDate;
            CanRetrievePassword = canRetrievePassword;
        }
    }
}
