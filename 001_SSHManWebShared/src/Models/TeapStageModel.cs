using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// One inner-authentication stage (user or machine) of an EAP-TEAP chain.
    /// The boolean properties select which checks are applied in this stage.
    /// </summary>
    public class TeapStageModel : IAccessPolicyCertificateSettings
    {
        /// <summary>
        /// Empty constructor for JSON deserialization.
        /// </summary>
        public TeapStageModel()
        {
        }

        /// <summary>
        /// Creates a copy of nested stage settings before the editor model owns and mutates them.
        /// Null group lists are normalized to empty lists so callers do not need to handle inconsistent states.
        /// </summary>
        /// <param name="existing">Stage settings supplied by the caller. Must not be null.</param>
        public TeapStageModel(TeapStageModel existing)
        {
            ArgumentNullException.ThrowIfNull(existing);

            AuthorizationCertificateAttribute = existing.AuthorizationCertificateAttribute;
            AuthorizationCertificateAttributePrefix = existing.AuthorizationCertificateAttributePrefix;
            AuthorizationCertificateObjectType = existing.AuthorizationCertificateObjectType;
            CheckGroupMembership = existing.CheckGroupMembership;
            // A null source list becomes a fresh empty list; a non-null one is copied, not shared.
            GroupIDs = (existing.GroupIDs ?? new List<string>()).ToList();
            CheckDeviceHealth = existing.CheckDeviceHealth;
            CheckOCSP = existing.CheckOCSP;
            RequiredEKUs = existing.RequiredEKUs;
            VLANName = existing.VLANName;
            VLANCertificateAttribute = existing.VLANCertificateAttribute;
            VLANCertificateAttributePrefix = existing.VLANCertificateAttributePrefix;
        }

        /// <summary>
        /// Copies scalar stage settings from database row in addition to the supplied ordered group rows.
        /// Row IDs and chain identity fields are not copied.
        /// </summary>
        public TeapStageModel(DBAccessPolicyTeapStageModel storedStage, List<string> groupIDs)
        {
            ArgumentNullException.ThrowIfNull(storedStage);
            ArgumentNullException.ThrowIfNull(groupIDs);

            AuthorizationCertificateAttribute = storedStage.AuthorizationCertificateAttribute;
            AuthorizationCertificateAttributePrefix = storedStage.AuthorizationCertificateAttributePrefix;
            AuthorizationCertificateObjectType = storedStage.AuthorizationCertificateObjectType;
            CheckGroupMembership = storedStage.CheckGroupMembership;
            // The group list is copied so later edits do not change the caller's list.
            GroupIDs = groupIDs.ToList();
            CheckDeviceHealth = storedStage.CheckDeviceHealth;
            CheckOCSP = storedStage.CheckOCSP;
            RequiredEKUs = storedStage.RequiredEKUs;
            VLANName = storedStage.VLANName;
            VLANCertificateAttribute = storedStage.VLANCertificateAttribute;
            VLANCertificateAttributePrefix = storedStage.VLANCertificateAttributePrefix;
        }

        /// <summary>
        /// Returns the edited group-ID container in the form that should be saved for this stage.
        /// Blank values are ignored, and values that differ only by case or trailing spaces are kept once.
        /// If group membership checks are disabled, returns no GroupIDs regardless of any values left in the container.
        /// </summary>
        public List<string> GetGroupIDsToStore()
        {
            // With membership checks off no groups are stored, whatever the editor left in the
            // list.
            if (!CheckGroupMembership)
            {
                return new List<string>();
            }

            // Blanks are dropped and duplicates by trimmed, case-insensitive value keep the first;
            // " G1", "g1 " and "G1" give " G1" and "G1".
            return (GroupIDs ?? new List<string>())
                .Where(groupID => !string.IsNullOrWhiteSpace(groupID))
                .DistinctBy(groupID => groupID.TrimEnd(), StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Creates authenticated but fail-closed stage settings for corrupt or partial saved TEAP data.
        /// Requiring group membership with an empty group list denies access instead of authorizing because stage settings are missing.
        /// </summary>
        public static TeapStageModel CreateFailingClosed()
        {
            // Membership required with no groups denies every request instead of authorizing a
            // stage whose settings are missing.
            return new TeapStageModel
            {
                CheckGroupMembership = true
            };
        }

        [JsonPropertyName("AuthorizationCertificateAttribute")]
        public string AuthorizationCertificateAttribute { get; set; } = string.Empty;

        [JsonPropertyName("AuthorizationCertificateAttributePrefix")]
        public string AuthorizationCertificateAttributePrefix { get; set; } = string.Empty;

        [JsonPropertyName("AuthorizationCertificateObjectType")]
        public string AuthorizationCertificateObjectType { get; set; } = string.Empty;

        [JsonPropertyName("GroupIDs")]
        public List<string> GroupIDs { get; set; } = new List<string>();

        [JsonPropertyName("RequiredEKUs")]
        public string RequiredEKUs { get; set; } = string.Empty;

        [JsonPropertyName("VLANName")]
        public string VLANName { get; set; } = string.Empty;

        [JsonPropertyName("VLANCertificateAttribute")]
        public string VLANCertificateAttribute { get; set; } = string.Empty;

        [JsonPropertyName("VLANCertificateAttributePrefix")]
        public string VLANCertificateAttributePrefix { get; set; } = string.Empty;

        /// <summary>
        /// If we need user to be in a certain group.
        /// </summary>
        [JsonPropertyName("CheckGroupMembership")]
        public bool CheckGroupMembership { get; set; }

        /// <summary>
        /// If we need user to have good device health.
        /// </summary>
        [JsonPropertyName("CheckDeviceHealth")]
        public bool CheckDeviceHealth { get; set; }

        /// <summary>
        /// If we have to check OCSP.
        /// </summary>
        [JsonPropertyName("CheckOCSP")]
        public bool CheckOCSP { get; set; }

        /// <summary>
        /// Builds the access-policy view of this stage; isUser selects the user or machine role.
        /// </summary>
        public RADIUSAccessPolicyModel ToAccessPolicyView(RADIUSAccessPolicyModel parent, bool isUser)
        {
            return new RADIUSAccessPolicyModel(parent, this, isUser);
        }
    }
}
