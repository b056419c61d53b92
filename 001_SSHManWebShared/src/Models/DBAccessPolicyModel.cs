/*
 * Holds one stored access policy, mostly authentication and authorization settings, with every
 * JSON key fixed by attribute. Two constructors build it from other data. One clones a stored
 * policy under another subscription; the other converts a RADIUSAccessPolicyModel, reducing its
 * TeapChaining object to two booleans and clearing GroupID. In both, the attribute lists go
 * through the CopyAllOrNull helpers on their own types. Two helper methods classify password
 * handling from the AllowPasswords and UserFederation flags.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBAccessPolicyModel
    {
        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; } = string.Empty;
        /// <summary>
        /// PolicyID and AccessPolicyID each default to a new GUID string, so a freshly built
        /// instance already has unique IDs. Both constructors overwrite these with the source's
        /// values, so converted or cloned policies keep the same IDs.
        /// </summary>
        [JsonPropertyName("PolicyID")]
        public string PolicyID { get; set; } = Guid.NewGuid().ToString();
        [JsonPropertyName("AccessPolicyID")]
        public string AccessPolicyID { get; set; } = Guid.NewGuid().ToString();
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;
        [JsonPropertyName("VLANName")]
        public string VLANName { get; set; } = string.Empty;
        [JsonPropertyName("VLANCertificateAttribute")]
        public string VLANCertificateAttribute { get; set; } = string.Empty;
        [JsonPropertyName("VLANCertificateAttributePrefix")]
        public string VLANCertificateAttributePrefix { get; set; } = string.Empty;
        [JsonPropertyName("CheckOCSP")]
        public bool CheckOCSP { get; set; }
        [JsonPropertyName("AuthorizationCertificateAttribute")]
        public string AuthorizationCertificateAttribute { get; set; } = string.Empty;
        [JsonPropertyName("AuthorizationCertificateAttributePrefix")]
        public string AuthorizationCertificateAttributePrefix { get; set; } = string.Empty;
        [JsonPropertyName("AuthorizationCertificateObjectType")]
        public string AuthorizationCertificateObjectType { get; set; } = string.Empty;
        [JsonPropertyName("IsUser")]
        public bool IsUser { get; set; }
        [JsonPropertyName("MatchAADAttribute")]
        public bool MatchAADAttribute { get; set; }
        [JsonPropertyName("AllowPasswords")]
        public bool AllowPasswords { get; set; }
        [JsonPropertyName("UserFederation")]
        public bool UserFederation { get; set; }
        [JsonPropertyName("PAP")]
        public bool PAP { get; set; }
        [JsonPropertyName("EAPTTLS")]
        public bool EAPTTLS { get; set; }
        [JsonPropertyName("IDP")]
        public string IDP { get; set; } = string.Empty;
        [JsonPropertyName("CheckGroupMembership")]
        public bool CheckGroupMembership { get; set; }
		[JsonPropertyName("GroupID")]
		public string GroupID { get; set; } = string.Empty;
		[JsonPropertyName("RequiredEKUs")]
        public string RequiredEKUs { get; set; } = string.Empty;
        [JsonPropertyName("CheckDeviceHealth")]
        public bool CheckDeviceHealth { get; set; }
        [JsonPropertyName("RulePriority")]
        public int RulePriority { get; set; }
        [JsonPropertyName("FilterId")]
        public string FilterId { get; set; } = string.Empty;
        [JsonPropertyName("EnableMACAuthenticationBypass")]
        public bool EnableMacAuthenticationBypass { get; set; }
        /// <summary>
        /// These two lists have no initializer, unlike the string properties. They are null unless
        /// set, so readers must handle null.
        /// </summary>
        [JsonPropertyName("MatchAttributes")]
        public List<MatchRadiusAttribute> MatchAttributes { get; set; }
        [JsonPropertyName("OtherAttributes")]
        public List<OtherRadiusAttribute> OtherAttributes { get; set; }
		/// <summary>
		/// With WhenWritingDefault, this flag and the next one are left out of serialized JSON
		/// while false and written only when true. Reading JSON that lacks them leaves them false.
		/// </summary>
		[JsonPropertyName("IsTeapChained")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
		public bool IsTeapChained { get; set; }
		[JsonPropertyName("TeapAllowDeviceOnlyAccess")]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
		public bool TeapAllowDeviceOnlyAccess { get; set; }

		/// <summary>
		/// Because other constructors are declared, this parameterless one must be written out
		/// explicitly. It keeps new DBAccessPolicyModel() and property-by-property deserialization
		/// available, with the defaults above.
		/// </summary>
		public DBAccessPolicyModel() { }
        /// <summary>
        /// Field-by-field clone that keeps every ID and setting of existing but replaces
        /// SubscriptionID with the given value. A property added to the class must also be assigned
        /// here and in the next constructor. Otherwise copies quietly get its default.
        /// </summary>
        public DBAccessPolicyModel(DBAccessPolicyModel existing, string subscriptionID)
        {
            PolicyName = existing.PolicyName;
            PolicyID = existing.PolicyID;
            AccessPolicyID = existing.AccessPolicyID;
            SubscriptionID = subscriptionID;
            TenantID = existing.TenantID;
            VLANName = existing.VLANName;
            VLANCertificateAttribute = existing.VLANCertificateAttribute;
            VLANCertificateAttributePrefix = existing.VLANCertificateAttributePrefix;
            CheckOCSP = existing.CheckOCSP;
            AuthorizationCertificateAttribute = existing.AuthorizationCertificateAttribute;
            AuthorizationCertificateAttributePrefix = existing.AuthorizationCertificateAttributePrefix;
            AuthorizationCertificateObjectType = existing.AuthorizationCertificateObjectType;
            IsUser = existing.IsUser;
            MatchAADAttribute = existing.MatchAADAttribute;
            AllowPasswords = existing.AllowPasswords;
            UserFederation = existing.UserFederation;
            PAP = existing.PAP;
            EAPTTLS = existing.EAPTTLS;
            IDP = existing.IDP;
            CheckGroupMembership = existing.CheckGroupMembership;
            GroupID = existing.GroupID;
            RequiredEKUs = existing.RequiredEKUs;
            CheckDeviceHealth = existing.CheckDeviceHealth;
            RulePriority = existing.RulePriority;
            FilterId = existing.FilterId;
            EnableMacAuthenticationBypass = existing.EnableMacAuthenticationBypass;
            // The attribute lists are passed through CopyAllOrNull on their own types rather than
            // assigning the source's list directly.
            MatchAttributes = MatchRadiusAttribute.CopyAllOrNull(existing.MatchAttributes);
            OtherAttributes = OtherRadiusAttribute.CopyAllOrNull(existing.OtherAttributes);
			IsTeapChained = existing.IsTeapChained;
			TeapAllowDeviceOnlyAccess = existing.TeapAllowDeviceOnlyAccess;
        }

        /// <summary>
        /// Converts the other policy model into this stored shape. Unlike the clone constructor,
        /// SubscriptionID comes from the source, GroupID is not taken from it, and the TEAP flags
        /// are derived from its TeapChaining object.
        /// </summary>
        public DBAccessPolicyModel(RADIUSAccessPolicyModel existing)
        {
            PolicyName = existing.PolicyName;
            PolicyID = existing.PolicyID;
            AccessPolicyID = existing.AccessPolicyID;
            SubscriptionID = existing.SubscriptionID;
            TenantID = existing.TenantID;
            VLANName = existing.VLANName;
            VLANCertificateAttribute = existing.VLANCertificateAttribute;
            VLANCertificateAttributePrefix = existing.VLANCertificateAttributePrefix;
            CheckOCSP = existing.CheckOCSP;
            AuthorizationCertificateAttribute = existing.AuthorizationCertificateAttribute;
            AuthorizationCertificateAttributePrefix = existing.AuthorizationCertificateAttributePrefix;
            AuthorizationCertificateObjectType = existing.AuthorizationCertificateObjectType;
            IsUser = existing.IsUser;
            MatchAADAttribute = existing.MatchAADAttribute;
            AllowPasswords = existing.AllowPasswords;
            UserFederation = existing.UserFederation;
            PAP = existing.PAP;
            EAPTTLS = existing.EAPTTLS;
            IDP = existing.IDP;
            CheckGroupMembership = existing.CheckGroupMembership;
            // GroupID is always reset to empty here, whatever the source holds.
            GroupID = string.Empty;
            RequiredEKUs = existing.RequiredEKUs;
            CheckDeviceHealth = existing.CheckDeviceHealth;
            RulePriority = existing.RulePriority;
            FilterId = existing.FilterId;
            EnableMacAuthenticationBypass = existing.EnableMacAuthenticationBypass;
            MatchAttributes = MatchRadiusAttribute.CopyAllOrNull(existing.MatchAttributes);
            OtherAttributes = OtherRadiusAttribute.CopyAllOrNull(existing.OtherAttributes);
			// Chaining counts as on whenever a TeapChaining object exists. For example, a null
			// TeapChaining gives IsTeapChained false and, through ?? false,
			// TeapAllowDeviceOnlyAccess false. An object whose AllowDeviceOnlyAccess is true gives
			// true for both.
			IsTeapChained = existing.TeapChaining != null;
			TeapAllowDeviceOnlyAccess = existing.TeapChaining?.AllowDeviceOnlyAccess ?? false;
		}

        /// <summary>
        /// True only when passwords are allowed and federation is off. AllowPasswords true with
        /// UserFederation false gives true here. Both true gives false here but true from
        /// IsIdpAuthorized.
        /// </summary>
        public bool IsLocalUserAuthorized()
        {
            return AllowPasswords && !UserFederation;
        }

        /// <summary>
        /// Counterpart of IsLocalUserAuthorized, so at most one of the two is true. Both are false
        /// whenever AllowPasswords is false.
        /// </summary>
        public bool IsIdpAuthorized()
        {
            return AllowPasswords && UserFederation;
        }
    }
}
