/*
 * Audit record for a change to a local user. The constructor copies the identifiers and the acting
 * user and stores the given list of locations as JSON text. No before-and-after comparison is
 * made.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBLocalUserChangedAuditModel
    {
        /// <summary>
        /// Identifiers, username and ChangedBy are limited to 128 characters by StringLength.
        /// </summary>
        [StringLength(128)]
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [StringLength(128)]
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [StringLength(128)]
        [JsonPropertyName("Username")]
        public string Username { get; set; } = string.Empty;

        [StringLength(128)]
        [JsonPropertyName("ChangedBy")]
        public string ChangedBy { get; set; } = string.Empty;

        [JsonPropertyName("ChangedByFriendlyName")]
        public string ChangedByFriendlyName { get; set; } = string.Empty;

        [JsonPropertyName("Action")]
        public string Action { get; set; } = string.Empty;

        /// <summary>
        /// Not mapped by EF but still written to JSON; every record of this type starts with
        /// EventID 4.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 4;

        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>
        /// JSON array of locations; "[]" until the converting constructor sets it.
        /// </summary>
        [JsonPropertyName("Locations")]
        public string Locations { get; set; } = "[]";

        /// <summary>
        /// Parameterless constructor that System.Text.Json uses when reading a stored record.
        /// </summary>
        [JsonConstructor]
        public DBLocalUserChangedAuditModel()
        {
        }

        public DBLocalUserChangedAuditModel(
            string subscriptionID,
            string tenantID,
            string username,
            UserInfoFromClaimsModel changedBy,
            string action,
            List<string> locations)
        {
            SubscriptionID = subscriptionID;
            TenantID = tenantID;
            Username = username;
            // changedBy is dereferenced here, so it must not be null.
            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            Action = action;
            Locations = JsonSerializer.Serialize(locations);
        }
    }
}
