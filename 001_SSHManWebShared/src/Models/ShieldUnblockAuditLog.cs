/*
 * Maps four kinds of security-token records into one audit row shape: unblock requests,
 * authorization changes, PUK retrievals and PUK changes. Each mapping constructor first throws
 * ArgumentNullException on a null source and then fills only the fields that source has. Every
 * other field keeps its empty-string or null default, so which fields are blank depends on the
 * row's origin.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldUnblockAuditLog
    {
        [JsonPropertyName("Date")]
        public DateTimeOffset Date { get; set; }

        [JsonPropertyName("Action")]
        public string Action { get; set; } = string.Empty;

        [JsonPropertyName("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;

        [JsonPropertyName("AssignedAlias")]
        public string AssignedAlias { get; set; } = string.Empty;

        [JsonPropertyName("AssignedDomainEnding")]
        public string AssignedDomainEnding { get; set; } = string.Empty;

        [JsonPropertyName("ActorID")]
        public string ActorID { get; set; } = string.Empty;

        [JsonPropertyName("ActorName")]
        public string ActorName { get; set; } = string.Empty;

        [JsonPropertyName("AuthType")]
        public string AuthType { get; set; } = string.Empty;

        // Hybrid Params
        [JsonPropertyName("Succeeded")]
        public bool? Succeeded { get; set; }

        /// <summary>
        /// Approved and Decider are set only by the request constructor and only once a decision
        /// date exists, while Succeeded comes only from a PUK change audit; rows from other sources
        /// leave all three null.
        /// </summary>
        [JsonPropertyName("Approved")]
        public bool? Approved { get; set; }

        [JsonPropertyName("Decider")]
        public string? Decider { get; set; }

        /// <summary>
        /// Marks the parameterless constructor as the one System.Text.Json uses, since the class
        /// also has four single-argument constructors.
        /// </summary>
        [JsonConstructor]
        public ShieldUnblockAuditLog()
        {

        }

        // Convert the request to our log model
        public ShieldUnblockAuditLog(DBShieldSecurityTokenUnblockRequest unblockRequest)
        {
            // Check null
            ArgumentNullException.ThrowIfNull(unblockRequest, nameof(unblockRequest));

            // Map to us
            Date = unblockRequest.DateRequested;
            // The action text is fixed here, whereas the authorization audit constructor copies
            // Action from its source. ActorID stays empty, and a null Requester becomes an empty
            // ActorName.
            Action = "Request Security Token Unblock";
            SerialNumber = unblockRequest.SerialNumber;
            ActorName = unblockRequest.Requester ?? string.Empty;

            // If has pin
            if (unblockRequest.HasRequesterPin() == true)
            {
                // Only a true result sets AuthType; otherwise it stays an empty string.
                AuthType = "RequesterPinAuth";
            }

            // Approval params?
            if (unblockRequest.DateDecided != null)
            {
                // A request with no DateDecided leaves Approved and Decider null whatever the
                // source holds in them.
                Approved = unblockRequest.Approved;
                Decider = unblockRequest.Decider;
            }
        }

        // Convert the authorization audit
        public ShieldUnblockAuditLog(DBShieldSecurityTokenChangedAudit authorizationAudit)
        {
            // Check null
            ArgumentNullException.ThrowIfNull(authorizationAudit, nameof(authorizationAudit));

            // Map to us
            Date = authorizationAudit.DateChanged;
            // Only this source provides its own Action and the assigned domain ending; AuthType
            // and the three decision fields keep their defaults.
            Action = authorizationAudit.Action;
            SerialNumber = authorizationAudit.SerialNumber;
            AssignedAlias = authorizationAudit.AssignedAlias;
            AssignedDomainEnding = authorizationAudit.AssignedDomainEnding;
            ActorID = authorizationAudit.ChangedBy;
            ActorName = authorizationAudit.ChangedByFriendlyName;
        }

        // Convert the PUK retrieval audit
        public ShieldUnblockAuditLog(DBShieldPUKRetrievalAudit retrievalAudit)
        {
            // Check null
            ArgumentNullException.ThrowIfNull(retrievalAudit, nameof(retrievalAudit));

            // Map to us
            Date = retrievalAudit.DateAccessed;
            // Owner ID and name become the actor fields; alias, domain ending and AuthType stay
            // empty.
            Action = "Retrieve Security Token Unblock Credentials";
            SerialNumber = retrievalAudit.SerialNumber;
            ActorID = retrievalAudit.OwnerID;
            ActorName = retrievalAudit.OwnerFriendlyName;
        }

        // Convert the PUK change audit
        public ShieldUnblockAuditLog(DBShieldPUKChangedAudit pukChangedAudit)
        {
            // Check null
            ArgumentNullException.ThrowIfNull(pukChangedAudit, nameof(pukChangedAudit));

            // Map to us
            Date = pukChangedAudit.DateChanged;
            // This is the only mapping that sets Succeeded or copies AuthType from its source.
            Action = "Complete Security Token Unblock";
            SerialNumber = pukChangedAudit.SerialNumber;
            AssignedAlias = pukChangedAudit.AssignedAlias;
            ActorID = pukChangedAudit.ActorID;
            ActorName = pukChangedAudit.ActorName;
            AuthType = pukChangedAudit.AuthType;
            Succeeded = pukChangedAudit.Succeeded;
        }
    }
}
