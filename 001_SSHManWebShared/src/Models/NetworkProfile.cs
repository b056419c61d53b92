/*
 * Holds one network configuration for JSON exchange: RADIUS policy data (RadSec trust, allowed
 * client IPs and certificate authorities, server certificate and names, access policies), wireless
 * settings (SSID, hidden flag, WPA level, auto-connect), user assignment, and CyretroConnect
 * profiles. An instance comes from one of three constructors: the parameterless one used by
 * System.Text.Json, one that seeds subscription and region choices, or one that merges a stored
 * RADIUS policy with a shield profile and derives SimpleMAB, DeviceAuthentication and WPA from
 * them. The CyretroConnect* settings reach CyretroConnectProfiles only when
 * SyncDefaultCyretroConnectProfile runs, so call it after changing them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
    public class NetworkProfile
    {
        /// <summary>
        /// Every instance, including one built for deserialization, starts with a new GUID string;
        /// JSON containing PolicyID replaces it, and the RADIUS-policy constructor overwrites it
        /// with the stored ID.
        /// </summary>
        [JsonPropertyName("PolicyID")]
        public string PolicyID { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("ConnectAutomatically")]
        public bool ConnectAutomatically { get; set; } = true;

        /// <summary>
        /// Defaults to WPA3, the same level SetSecurityType falls back to for any string other than
        /// "WPA2 Enterprise".
        /// </summary>
        [JsonPropertyName("WPA")]
        public WPA WPA { get; set; } = WPA.WPA3;

        /// <summary>
        /// The RADIUS-policy constructor recomputes this as the negation of AuthenticatesUsers, so
        /// any user-matching access policy turns it off.
        /// </summary>
        [JsonPropertyName("DeviceAuthentication")]
        public bool DeviceAuthentication { get; set; } = true;

        /// <summary>
        /// The JSON name is the singular "RadSecCertificateAuthority", not the property name, so
        /// clients must send and read that key.
        /// </summary>
        [JsonPropertyName("RadSecCertificateAuthority")]
        public List<RadSecCertificateAuthority> RadSecCertificateAuthorities { get; set; } = new();

        /// <summary>
        /// Also serialized under a singular key, "RadSecCertificateThumbprint".
        /// </summary>
        [JsonPropertyName("RadSecCertificateThumbprint")]
        public List<RadSecCertificateThumbprint> RadSecCertificateThumbprints { get; set; } = new();

        [JsonPropertyName("AllowedIPAddresses")]
        public List<AllowedIPAddressModel> AllowedIPAddresses { get; set; } = new();

        [JsonPropertyName("AllowedCertificateAuthorities")]
        public List<AllowedCertificateAuthoritiesModel> AllowedCertificateAuthorities { get; set; } = new();

        /// <summary>
        /// Serialized under "ServerCA", not under the property name.
        /// </summary>
        [JsonPropertyName("ServerCA")]
        public ServerCAModel ServerCertificate { get; set; } = new();

        [JsonPropertyName("ServerNames")]
        public List<X509SubjectAlternativeName> ServerNames { get; set; } = new();

        [JsonPropertyName("ServerCertificateSubject")]
        public string ServerCertificateSubject { get; set; } = string.Empty;

        [JsonPropertyName("AccessPolicies")]
        public List<RADIUSAccessPolicyModel> AccessPolicies { get; set; } = new();

        /// <summary>
        /// Starts as a new entry, but a JSON null leaves it null, which is why
        /// HasAClassicIPOrIsDiscovering checks it before calling IsDiscovering.
        /// </summary>
        [JsonPropertyName("FindMyIP")]
        public FindMyIPEntry FindMyIP { get; set; } = new();

        [JsonPropertyName("AdditionalLocations")]
        public List<APIResultModel> AdditionalLocations { get; set; } = new();

        [JsonPropertyName("AssignedUsers")]
        public List<AADObjectModel> AssignedUsers { get; set; } = new();

        [JsonPropertyName("AssignToAllLicensedUsers")]
        public bool AssignToAllLicensedUsers { get; set; } = true;

        [JsonPropertyName("AddMissingUsersToLicense")]
        public bool AddMissingUsersToLicense { get; set; } = true;

        /// <summary>
        /// Value is copied into the default CyretroConnect profile by
        /// SyncDefaultCyretroConnectProfile.
        /// </summary>
        [JsonPropertyName("CyretroConnectSpecificVLAN")]
        public string CyretroConnectSpecificVLAN { get; set; } = string.Empty;

        /// <summary>
        /// Like CyretroConnectUsers and CyretroConnectSpecificVLAN, this is copied onto the default
        /// CyretroConnect profile only by SyncDefaultCyretroConnectProfile, whether that creates
        /// the profile or updates it.
        /// </summary>
        [JsonPropertyName("CyretroConnectAssignToAllLicensedUsers")]
        public bool CyretroConnectAssignToAllLicensedUsers { get; set; } = true;

        [JsonPropertyName("CyretroConnectUsers")]
        public List<AADObjectModel> CyretroConnectUsers { get; set; } = new();

        /// <summary>
        /// A profile whose ProfileID equals an access policy's AccessPolicyID, ignoring case, makes
        /// that policy count as CyretroConnect in IsCyretroConnectAccessPolicy.
        /// </summary>
        [JsonPropertyName("CyretroConnectProfiles")]
        public List<CyretroConnectProfileModel> CyretroConnectProfiles { get; set; } = new();

        /// <summary>
        /// Used by System.Text.Json; properties keep their initializer values unless the JSON
        /// supplies them, and PolicyName, SubscriptionID and SSID, which have no initializer, stay
        /// null.
        /// </summary>
        [JsonConstructor]
        public NetworkProfile()
        {
        }

        /// <summary>
        /// Each region becomes a new entry whose flag is true only when its Message equals
        /// homeRegion exactly (ordinal, case-sensitive); for regions "eastus" and "westus" with
        /// home "westus" the flags are false and true.
        /// </summary>
        public NetworkProfile(string subscriptionID, List<APIResultModel> availableRegions, string homeRegion)
        {
            SubscriptionID = subscriptionID;
            AdditionalLocations = availableRegions.Select(region => new APIResultModel(
                    region.Message.Equals(homeRegion),
                    region.Message
                )).ToList(); 
        }

        /// <summary>
        /// Merges a stored RADIUS policy, a shield profile, assigned users and server names into
        /// one profile; members not set here keep their initializer defaults, so
        /// CyretroConnectUsers and CyretroConnectProfiles stay empty and AddMissingUsersToLicense
        /// stays true.
        /// </summary>
        public NetworkProfile(RadiusPolicy radiusPolicy, DBShieldNetworkProfile shieldProfile, List<AADObjectModel> assignedUsers, RadiusServerNamesModel radiusServerNames)
        {
            PolicyName = radiusPolicy.PolicyName;
            PolicyID = radiusPolicy.PolicyID;
            SubscriptionID = radiusPolicy.SubscriptionID;
            RadSecCertificateAuthorities = radiusPolicy.RadSecCertificateAuthorities;
            RadSecCertificateThumbprints = radiusPolicy.RadSecCertificateThumbprints;
            AllowedIPAddresses = radiusPolicy.AllowedIPAddresses;
            AllowedCertificateAuthorities = radiusPolicy.AllowedCertificateAuthorities;
            ServerCertificate = radiusPolicy.ServerCertificate;
            AccessPolicies = radiusPolicy.AccessPolicies;
            // True if any access policy is named "MAC Address Bypass Policy" or has
            // EnableMacAuthenticationBypass set.
            SimpleMAB = UsesMacAuthenticationBypass(AccessPolicies);
            // For example, one policy with MatchAADAttribute and IsUser both true and the name
            // "Staff" makes AuthenticatesUsers true, so DeviceAuthentication becomes false.
            DeviceAuthentication = !AuthenticatesUsers(AccessPolicies);
            FindMyIP = radiusPolicy.FindMyIP;
            SSID = shieldProfile.SSID;
            HiddenSSID = shieldProfile.HiddenSSID;
            // Maps the shield profile's text onto the WPA enum; anything other than "WPA2
            // Enterprise", ignoring case, yields WPA3.
            SetSecurityType(shieldProfile.SecurityType);
            ConnectAutomatically = shieldProfile.ConnectAutomatically;
            CyretroConnectEnabled = shieldProfile.CyretroConnectEnabled;
            CyretroConnectSpecificVLAN = shieldProfile.CyretroConnectSpecificVLAN;
            CyretroConnectAssignToAllLicensedUsers = shieldProfile.CyretroConnectAssignToAllLicensedUsers;
            AssignToAllLicensedUsers = shieldProfile.AssignToAllLicensedUsers;
            AssignedUsers = assignedUsers;
            ServerNames = radiusServerNames.ServerNames;
            ServerCertificateSubject = radiusServerNames.SubjectName;
            // Both flags mark the profile as loaded from stored data;
            // AdditionalRegionsAcknowledged is not serialized, so it is lost on a JSON round trip.
            SavedInServer = true;
            AdditionalRegionsAcknowledged = true;
        }

        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("SSID")]
        public string SSID { get; set; }

        [JsonPropertyName("HiddenSSID")]
        public bool HiddenSSID { get; set; }

        [JsonPropertyName("SimpleMAB")]
        public bool SimpleMAB { get; set; }

        [JsonPropertyName("MultipleVLANs")]
        public bool MultipleVLANs { get; set; }

        [JsonPropertyName("TrustShieldCertificateAuthoritiesForRadSec")]
        public bool TrustShieldCertificateAuthoritiesForRadSec { get; set; }

        [JsonPropertyName("SavedInServer")]
        public bool SavedInServer { get; set; }

        [JsonPropertyName("LocationsOutOfSync")]
        public bool LocationsOutOfSync { get; set; }

        /// <summary>
        /// Excluded from JSON in both directions, so it is false on any deserialized instance until
        /// code sets it.
        /// </summary>
        [JsonIgnore]
        public bool IsSavedWithTeapChaining { get; set; }

        [JsonIgnore]
        public bool AdditionalRegionsAcknowledged { get; set; }

        [JsonPropertyName("CyretroConnectEnabled")]
        public bool CyretroConnectEnabled { get; set; }

        /// <summary>
        /// Any WPA value other than WPA2 reports "WPA3 Enterprise", so GetSecurityType and
        /// SetSecurityType round-trip the two supported levels.
        /// </summary>
        public string GetSecurityType() {
            if (WPA is WPA.WPA2) {
                return "WPA2 Enterprise";
            }
            return "WPA3 Enterprise";
        }

        /// <summary>
        /// The comparison ignores case and accepts null, which, like any other unmatched string,
        /// selects WPA3.
        /// </summary>
        public void SetSecurityType(string securityType) {
            if ("WPA2 Enterprise".Equals(securityType, StringComparison.OrdinalIgnoreCase)) {
                WPA = WPA.WPA2;
                return;
            }
            WPA = WPA.WPA3;
        }

        /// <summary>
        /// True when at least one allowed IP address is listed, or when FindMyIP exists and reports
        /// that discovery is in progress.
        /// </summary>
        public bool HasAClassicIPOrIsDiscovering() {
            return AllowedIPAddresses.Count > 0 || (FindMyIP != null && FindMyIP.IsDiscovering());
        }

        /// <summary>
        /// Returns the first profile whose ProfileID matches the policy's AccessPolicyID ignoring
        /// case, or null when none matches; a null profile list is treated as empty.
        /// </summary>
        public CyretroConnectProfileModel? FindCyretroConnectProfile(RADIUSAccessPolicyModel accessPolicy) {
            ArgumentNullException.ThrowIfNull(accessPolicy);

            return (CyretroConnectProfiles ?? new List<CyretroConnectProfileModel>())
                .Find(cyretroConnectProfile => string.Equals(
                    cyretroConnectProfile.ProfileID,
                    accessPolicy.AccessPolicyID,
                    StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// An access policy counts as CyretroConnect if its name matches the reserved name or a
        /// profile shares its ID.
        /// </summary>
        public bool IsCyretroConnectAccessPolicy(RADIUSAccessPolicyModel accessPolicy) {
            // A null policy throws ArgumentNullException before either the name check or the
            // profile lookup runs.
            ArgumentNullException.ThrowIfNull(accessPolicy);

            return AppConstants.IsCyretroConnectAccessPolicyName(accessPolicy.PolicyName)
                || FindCyretroConnectProfile(accessPolicy) != null;
        }

        /// <summary>
        /// The default is the profile with the ordinally smallest ProfileID, not the first added;
        /// with IDs "b2…" and "1a…" it returns "1a…". Returns null for an empty list, and unlike
        /// FindCyretroConnectProfile it expects the list to be non-null.
        /// </summary>
        public CyretroConnectProfileModel? GetDefaultCyretroConnectProfile() {
            return CyretroConnectProfiles
                .OrderBy(profile => profile.ProfileID, StringComparer.Ordinal)
                .FirstOrDefault();
        }

        /// <summary>
        /// With CyretroConnect disabled, all profiles are removed. Otherwise a single default is
        /// created if none exists, or updated from the profile-level settings.
        /// </summary>
        public void SyncDefaultCyretroConnectProfile() {
            // Disabling CyretroConnect removes every profile, including any that were not created
            // by this method.
            if (!CyretroConnectEnabled) {
                CyretroConnectProfiles.Clear();
                return;
            }

            CyretroConnectProfileModel? defaultCyretroConnectProfile = GetDefaultCyretroConnectProfile();
            // A new default takes a fresh GUID plus the profile's current SSID, security type,
            // auto-connect and hidden flags; later calls do not refresh those values.
            if (defaultCyretroConnectProfile == null) {
                CyretroConnectProfiles.Add(new CyretroConnectProfileModel(
                    Guid.NewGuid().ToString(),
                    AppConstants.GetCyretroConnectProfileName(SSID),
                    SSID,
                    GetSecurityType(),
                    ConnectAutomatically,
                    HiddenSSID,
                    CyretroConnectAssignToAllLicensedUsers,
                    CyretroConnectUsers,
                    CyretroConnectSpecificVLAN));
                return;
            }

            // An existing default gets only its assignment and VLAN settings updated; its SSID,
            // security type and connection flags stay as they were.
            defaultCyretroConnectProfile.AssignToAllLicensedUsers = CyretroConnectAssignToAllLicensedUsers;
            defaultCyretroConnectProfile.AssignedObjects = CyretroConnectUsers;
            defaultCyretroConnectProfile.SpecificVLAN = CyretroConnectSpecificVLAN;
        }

        /// <summary>
        /// A null list gives false; the name check is exact and case-sensitive, so either that name
        /// or the EnableMacAuthenticationBypass flag enables MAC bypass.
        /// </summary>
        private static bool UsesMacAuthenticationBypass(List<RADIUSAccessPolicyModel> accessPolicies)
        {
            if (accessPolicies == null) {
                return false;
            }
            return accessPolicies.Exists(accessPolicy =>
                accessPolicy.PolicyName == "MAC Address Bypass Policy" || accessPolicy.EnableMacAuthenticationBypass);
        }

        private static bool AuthenticatesUsers(List<RADIUSAccessPolicyModel> accessPolicies)
        {
            // A null list gives false, which leaves DeviceAuthentication true in the constructor.
            if (accessPolicies == null) {
                return false;
            }
            // The CyretroConnect and MAC bypass policies are excluded, so they never switch off
            // device authentication.
            return accessPolicies.Exists(accessPolicy =>
                accessPolicy.MatchAADAttribute
                && accessPolicy.IsUser
                && !AppConstants.IsCyretroConnectAccessPolicyName(accessPolicy.PolicyName)
                && accessPolicy.PolicyName != "MAC Address Bypass Policy");
        }

    }
}
