using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Identity information about the user who is actually signed in to the SSHManWeb portal.
    /// This is used for badge support requests so the portal can link the ticket to the verified tenant and user.
    /// It must not be used to identify whom a support engineer is helping.
    /// </summary>
    public class SupportSignedInUserModel
    {
        /// <summary>
        /// Null arguments become empty strings, so every property is non-null after
        /// deserialization.
        /// </summary>
        [JsonConstructor]
        public SupportSignedInUserModel(string displayName, string email, bool isEmailVerified, string objectID = "", string tenantID = "", string givenName = "", string surname = "", string directoryEmail = "")
        {
            DisplayName = displayName ?? string.Empty;
            Email = email ?? string.Empty;
            IsEmailVerified = isEmailVerified;
            ObjectID = objectID ?? string.Empty;
            TenantID = tenantID ?? string.Empty;
            GivenName = givenName ?? string.Empty;
            Surname = surname ?? string.Empty;
            DirectoryEmail = directoryEmail ?? string.Empty;
        }

        [JsonPropertyName("DisplayName")]
        public string DisplayName { get; }

        [JsonPropertyName("Email")]
        public string Email { get; }

        [JsonPropertyName("IsEmailVerified")]
        public bool IsEmailVerified { get; }

        [JsonPropertyName("ObjectID")]
        public string ObjectID { get; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; }

        [JsonPropertyName("GivenName")]
        public string GivenName { get; }

        [JsonPropertyName("Surname")]
        public string Surname { get; }

        [JsonPropertyName("DirectoryEmail")]
        public string DirectoryEmail { get; }
    }
}
