/*
 * Carries a verified user's email, first and last name and an expiry time. The JSON constructor
 * leaves the strings empty and ExpiresAt at its default value.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityVerifiedSessionModel
    {
        [JsonPropertyName("UserEmail")]
        public string UserEmail { get; set; } = string.Empty;

        [JsonPropertyName("FirstName")]
        public string FirstName { get; set; } = string.Empty;

        [JsonPropertyName("LastName")]
        public string LastName { get; set; } = string.Empty;

        [JsonPropertyName("ExpiresAt")]
        public DateTimeOffset ExpiresAt { get; set; }

        [JsonConstructor]
        public IdentityVerifiedSessionModel()
        {
        }

        public IdentityVerifiedSessionModel(string userEmail, string firstName, string lastName, DateTimeOffset expiresAt)
        {
            UserEmail = userEmail;
            FirstName = firstName;
            LastName = lastName;
            ExpiresAt = expiresAt;
        }
    }
}
