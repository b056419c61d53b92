/*
 * Stores a request to create or change a policy, kept as a keyed record. New-policy settings and
 * the add/remove/edit change lists are plain strings that default to empty. The approval fields
 * stay unset until someone records a decision.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    public class DBAADGroupRequestModel
    {
        /// <summary>
        /// RequestId defaults to a new GUID string when the object is built, so each new request
        /// gets its own key unless a caller or deserializer overwrites it.
        /// </summary>
        [Required]
        [Key]
        public string RequestId { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// Set in UTC when the object is constructed, not when it is saved.
        /// </summary>
        [Required]
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;


        // New policy properties
        public string NewPolicyName { get; set; } = string.Empty;
        public string NewCAPubKey { get; set; } = string.Empty;
        public string NewCertType { get; set; } = string.Empty;
        public string NewNotificationEmail { get; set; } = string.Empty;

        // Modified policy properties
        public string OwnersToAdd { get; set; } = string.Empty;
        public string OwnersToRemove { get; set; } = string.Empty;
        public string EndpointsToAdd { get; set; } = string.Empty;
        public string EndpointsToRemove { get; set; } = string.Empty;
        public string PoliciesToAdd { get; set; } = string.Empty;
        public string PoliciesToRemove { get; set; } = string.Empty;
        public string PoliciesToEdit { get; set; } = string.Empty;

        public DBAADGroupRequestModel() { }

        [Required]
        public string PolicyId { get; set; }
        [Required]
        public string ActionPerformed { get; set; }
        [Required]
        public string Requester { get; set; }
        public string RequesterOid { get; set; }
        public string NotificationEmail { get; set; }
        [Required]
        public string TenantId { get; set; }
        /// <summary>
        /// Approver, DateApproved and Approved are nullable and have no initializer, so they stay
        /// null until a decision is recorded. A null Approved is therefore distinct from false.
        /// </summary>
        public string? Approver { get; set; }
        public DateTime? DateApproved { get; set; }
        public bool? Approved { get; set; }

    }
}
