/*
 * Builds the wireless profile record that is serialized to JSON. Its defaults describe a
 * certificate-based WPA2 Enterprise network, and ProfileID starts as a fresh GUID. Three
 * constructors fill it from different sources: a stored database profile copied field by field,
 * ten plain strings for identity and CA settings, or a network profile merged with a connection
 * profile and a CA parent record. The parameterless and ten-string constructors keep the generated
 * GUID, while the other two overwrite ProfileID. FromDBWifiProfile only wraps the database
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
    public class WifiProfile
    {
        [JsonPropertyName("SubscriptionId")]
        public string SubscriptionId { get; set; } = string.Empty;

        /// <summary>
        /// No initializer, so RADIUSPolicyID stays null until a constructor or caller sets it,
        /// unlike the string properties that start empty.
        /// </summary>
        [JsonPropertyName("RADIUSPolicyID")]
        public string RADIUSPolicyID { get; set; }

        [JsonPropertyName("ProfileName")]
        public string ProfileName { get; set; } = string.Empty;

        /// <summary>
        /// Evaluated per instance, so each new WifiProfile gets a distinct GUID. During
        /// deserialization the GUID is generated first, and if the JSON has no ProfileID the
        /// generated value remains.
        /// </summary>
        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("SSID")]
        public string SSID { get; set; } = string.Empty;

        [JsonPropertyName("SecurityType")]
        public string SecurityType { get; set; } = "WPA2 Enterprise";

        [JsonPropertyName("EAPMethod")]
        public string EAPMethod { get; set; } = "EAP-TLS (Certificate)";

        [JsonPropertyName("AutoJoin")]
        public bool AutoJoin { get; set; } = true;

        [JsonPropertyName("HiddenNetwork")]
        public bool HiddenNetwork { get; set; } = false;

        [JsonPropertyName("PmkCaching")]
        public bool PmkCaching { get; set; } = true;

        [JsonPropertyName("PreAuthentication")]
        public bool PreAuthentication { get; set; } = false;

        /// <summary>
        /// The JSON name EZCAURL differs from the property name, as TemplateID below does. Renaming
        /// the attribute changes the serialized field, while renaming the property does not.
        /// </summary>
        [JsonPropertyName("EZCAURL")]
        public string EZCALocation { get; set; } = string.Empty;

        [JsonPropertyName("CaID")]
        public string CaID { get; set; } = string.Empty;

        [JsonPropertyName("TemplateID")]
        public string CATemplateID { get; set; } = string.Empty;

        [JsonPropertyName("CAProfileID")]
        public string CAProfileID { get; set; } = string.Empty;

        [JsonPropertyName("CAPolicyName")]
        public string CAPolicyName { get; set; } = string.Empty;

        [JsonPropertyName("CSR")]
        public string CSR { get; set; } = string.Empty;

        [JsonPropertyName("EZCACertificatePEM")]
        public string EZCACertificatePEM { get; set; } = string.Empty;

        [JsonPropertyName("AllTenantUsers")]
        public bool AllTenantUsers { get; set; } = true;

        /// <summary>
        /// Starts as an empty list, not null. The database constructor leaves it empty, while the
        /// network constructor replaces it with the caller's list.
        /// </summary>
        [JsonPropertyName("AssignedObjects")]
        public List<AADObjectModel> AssignedObjects { get; set; } = new List<AADObjectModel>();

        public WifiProfile()
        {
        }

        /// <summary>
        /// Copies every property except AssignedObjects from the database record, including its
        /// ProfileID, so the generated GUID is discarded. A null profile throws
        /// NullReferenceException on the first read.
        /// </summary>
        public WifiProfile(DBWifiProfile profile)
        {
            SubscriptionId = profile.SubscriptionId;
            ProfileName = profile.ProfileName;
            ProfileID = profile.ProfileID;
            RADIUSPolicyID = profile.RADIUSPolicyID;
            SSID = profile.SSID;
            SecurityType = profile.SecurityType;
            EAPMethod = profile.EAPMethod;
            EZCALocation = profile.EZCALocation;
            CaID = profile.CaID;
            CATemplateID = profile.CATemplateID;
            CAProfileID = profile.CAProfileID;
            CAPolicyName = profile.CAPolicyName;
            EZCACertificatePEM = profile.EZCACertificatePEM;
            AllTenantUsers = profile.AllTenantUsers;
            CSR = profile.CSR;
            AutoJoin = profile.AutoJoin;
            HiddenNetwork = profile.HiddenNetwork;
            PmkCaching = profile.PmkCaching;
            PreAuthentication = profile.PreAuthentication;
        }

        /// <summary>
        /// Sets only the identity, SSID, security type and CA settings. EAPMethod, the four network
        /// flags, CSR, the certificate PEM and AllTenantUsers keep their defaults, and ProfileID
        /// stays a new GUID.
        /// </summary>
        public WifiProfile(string subscriptionId, string radiusPolicyId, string profileName, string ssid, string securityType,
            string ezcaLocation, string caId, string caTemplateId, string caProfileId, string caPolicyName)
        {
            SubscriptionId = subscriptionId;
            RADIUSPolicyID = radiusPolicyId;
            ProfileName = profileName;
            SSID = ssid;
            SecurityType = securityType;
            EZCALocation = ezcaLocation;
            CaID = caId;
            CATemplateID = caTemplateId;
            CAProfileID = caProfileId;
            CAPolicyName = caPolicyName;
        }

        public static WifiProfile FromDBWifiProfile(DBWifiProfile dbProfile)
            => new WifiProfile(dbProfile);

        /// <summary>
        /// Merges three sources. Identity and fallback values come from networkProfile, per-profile
        /// options come from cyretroConnectProfile, and the CA endpoint, issuing CA and template
        /// come from networkSubParent. ProfileID and CAProfileID both take the connection profile's
        /// ID, and CAPolicyName repeats its ProfileName. PmkCaching, PreAuthentication, CSR and the
        /// certificate PEM stay at their defaults.
        /// </summary>
        public WifiProfile(NetworkProfile networkProfile, CyretroConnectProfileModel cyretroConnectProfile,
            DBShieldNetworkSubParent networkSubParent, bool allTenantUsers, List<AADObjectModel> assignedObjects)
        {
            SubscriptionId = networkProfile.SubscriptionID;
            ProfileName = cyretroConnectProfile.ProfileName;
            ProfileID = cyretroConnectProfile.ProfileID;
            RADIUSPolicyID = networkProfile.PolicyID;
            // A null, empty or whitespace-only connection SSID, such as " ", falls back to the
            // network profile's SSID.
            SSID = string.IsNullOrWhiteSpace(cyretroConnectProfile.SSID) ? networkProfile.SSID : cyretroConnectProfile.SSID;
            // The connection profile's security type is kept only if
            // RadiusConstants.WifiSecurityOptions contains it; any other value uses
            // networkProfile.GetSecurityType() instead.
            SecurityType = RadiusConstants.WifiSecurityOptions.Contains(cyretroConnectProfile.SecurityType)
                ? cyretroConnectProfile.SecurityType
                : networkProfile.GetSecurityType();
            EAPMethod = "EAP-TLS (Certificate)";
            AutoJoin = cyretroConnectProfile.AutoJoin;
            HiddenNetwork = cyretroConnectProfile.HiddenSSID;
            EZCALocation = networkSubParent.EZCAUrl;
            CaID = networkSubParent.IssuingCAID;
            CATemplateID = networkSubParent.IssuingCATemplate;
            CAProfileID = cyretroConnectProfile.ProfileID;
            CAPolicyName = cyretroConnectProfile.ProfileName;
            AllTenantUsers = allTenantUsers;
            // Stores the caller's list itself, so later changes to that list show up here, and a
            // null argument leaves this property null.
            AssignedObjects = assignedObjects;
        }
    }
}
