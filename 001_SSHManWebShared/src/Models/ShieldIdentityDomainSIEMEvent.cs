/*
 * Maps three kinds of change-audit records (profile, domain and alternate-account) into one event
 * shape for a SIEM feed. Each constructor stamps a fixed event name for its source type. Each maps
 * the change author, friendly name and change date onto ActorID, ActorName and EventDate. Fields a
 * source type does not carry keep their empty-string default, so consumers see empty strings
 * rather than nulls for them.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityDomainSIEMEvent
    {
        [JsonConstructor]
        public ShieldIdentityDomainSIEMEvent()
        {
        }

        /// <summary>
        /// Profile changes carry no domain, so DomainID and AltDomainID stay empty.
        /// </summary>
        public ShieldIdentityDomainSIEMEvent(DBIdentityParentChangedAudit audit)
        {
            ArgumentNullException.ThrowIfNull(audit);

            EventID = audit.EventID;
            // The event name is the only field that tells consumers which audit type produced the
            // event, since all three share this shape.
            EventName = "CyretroIdentityProfileChanged";
            TenantID = audit.TenantID;
            SubscriptionID = audit.SubscriptionID;
            ProfileID = audit.ProfileID;
            Action = audit.Action;
            Changes = audit.Changes;
            ActorID = audit.ChangedBy;
            ActorName = audit.ChangedByFriendlyName;
            EventDate = audit.ChangedDate;
        }

        /// <summary>
        /// Domain changes carry both profile and domain, so only AltDomainID stays empty.
        /// </summary>
        public ShieldIdentityDomainSIEMEvent(DBIdentityDomainChangedAudit audit)
        {
            ArgumentNullException.ThrowIfNull(audit);

            EventID = audit.EventID;
            EventName = "CyretroIdentityDomainChanged";
            TenantID = audit.TenantID;
            SubscriptionID = audit.SubscriptionID;
            ProfileID = audit.ProfileID;
            DomainID = audit.DomainID;
            Action = audit.Action;
            Changes = audit.Changes;
            ActorID = audit.ChangedBy;
            ActorName = audit.ChangedByFriendlyName;
            EventDate = audit.ChangedDate;
        }

        /// <summary>
        /// Alternate-account changes carry DomainID and AltDomainID but no profile, so ProfileID
        /// stays empty.
        /// </summary>
        public ShieldIdentityDomainSIEMEvent(DBIdentityAltAccountChangedAudit audit)
        {
            ArgumentNullException.ThrowIfNull(audit);

            EventID = audit.EventID;
            EventName = "CyretroIdentityAltAccountChanged";
            TenantID = audit.TenantID;
            SubscriptionID = audit.SubscriptionID;
            DomainID = audit.DomainID;
            AltDomainID = audit.AltDomainID;
            Action = audit.Action;
            Changes = audit.Changes;
            ActorID = audit.ChangedBy;
            ActorName = audit.ChangedByFriendlyName;
            EventDate = audit.ChangedDate;
        }

        /// <summary>
        /// Copied from the audit row rather than generated here, so its uniqueness depends on that
        /// row's source.
        /// </summary>
        [JsonPropertyName("EventID")]
        public int EventID { get; set; }

        [JsonPropertyName("EventName")]
        public string EventName { get; set; } = string.Empty;

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; } = string.Empty;

        /// <summary>
        /// Empty for profile-change events.
        /// </summary>
        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; } = string.Empty;

        [JsonPropertyName("AltDomainID")]
        public string AltDomainID { get; set; } = string.Empty;

        [JsonPropertyName("Action")]
        public string Action { get; set; } = string.Empty;

        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = string.Empty;

        [JsonPropertyName("ActorID")]
        public string ActorID { get; set; } = string.Empty;

        [JsonPropertyName("ActorName")]
        public string ActorName { get; set; } = string.Empty;

        [JsonPropertyName("EventDate")]
        public DateTimeOffset EventDate { get; set; }
    }
}
