namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Fixed lists and names the models and services share. Values that are the product's own
    /// data and that no other file names are shipped here in their plainest working form (see
    /// the README).
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// Azure region names, as a Log Analytics workspace's key location is stored.
        /// </summary>
        public static readonly List<string> AZUREREGIONS =
        [
            "eastus", "eastus2", "centralus", "northcentralus", "southcentralus", "westcentralus",
            "westus", "westus2", "westus3", "canadacentral", "canadaeast", "brazilsouth",
            "brazilsoutheast", "mexicocentral", "northeurope", "westeurope", "uksouth", "ukwest",
            "francecentral", "francesouth", "germanywestcentral", "germanynorth", "switzerlandnorth",
            "switzerlandwest", "norwayeast", "norwaywest", "swedencentral", "polandcentral",
            "italynorth", "spaincentral", "uaenorth", "uaecentral", "qatarcentral", "israelcentral",
            "southafricanorth", "southafricawest", "centralindia", "southindia", "westindia",
            "eastasia", "southeastasia", "japaneast", "japanwest", "koreacentral", "koreasouth",
            "australiaeast", "australiasoutheast", "australiacentral", "australiacentral2",
            "newzealandnorth"
        ];

        /// <summary>
        /// The private IPv4 ranges of RFC 1918.
        /// </summary>
        public static readonly List<string> RFC1918PrivateAddressRanges = ["10.0.0.0/8", "172.16.0.0/12", "192.168.0.0/16"];

        public static readonly List<string> BYOKSTRIPEOFFERS = ["BYOK"];
        public static readonly List<string> BYOKAZUREOFFERS = ["byok"];

        /// <summary>
        /// What a client's version request may name.
        /// </summary>
        public static readonly List<string> OperatingSystems = ["Windows", "Linux", "macOS"];
        public static readonly List<string> Architectures = ["x64", "x86", "arm64"];
        public static readonly List<string> InstallSources = ["MSI", "WinGet", "DEB", "RPM", "PKG"];

        /// <summary>
        /// PIV PIN and touch policies a security token slot can be given.
        /// </summary>
        public static readonly List<string> ValidSecurityTokenPinPolicies = ["Default", "Never", "Once", "Always"];
        public static readonly List<string> ValidSecurityTokenTouchPolicies = ["Default", "Never", "Always", "Cached"];

        /// <summary>
        /// Microsoft Graph application permissions that optional synchronous identity lookups use.
        /// </summary>
        public static readonly List<string> ShieldIdentityGraphApplicationPermissions = ["User.Read.All", "GroupMember.Read.All"];

        public const string MACAddressBypassAccessPolicyName = "MAC Address Bypass Policy";
        public const string CyretroConnectAccessPolicyName = "Cyretro Connect User Access Policy";
        public const string UserAccessPolicyName = "User Access Policy";
        public const string DeviceAccessPolicyName = "Device Access Policy";

        /// <summary>
        /// The access policies the setup wizard creates, whose groups decide who is assigned.
        /// </summary>
        public static readonly List<string> WizardAssignmentAccessPolicyNames = [UserAccessPolicyName, DeviceAccessPolicyName];

        /// <summary>
        /// The order of the automatic access policies; the Cyretro Connect entry stands for every
        /// Cyretro Connect policy.
        /// </summary>
        public static readonly List<string> AutomaticAccessPolicyOrder = [DeviceAccessPolicyName, UserAccessPolicyName, CyretroConnectAccessPolicyName, MACAddressBypassAccessPolicyName];

        /// <summary>
        /// Each Cyretro Connect profile's policy is named after the profile.
        /// </summary>
        public static string BuildCyretroConnectAccessPolicyName(string profileName)
        {
            return string.IsNullOrWhiteSpace(profileName) ? CyretroConnectAccessPolicyName : CyretroConnectAccessPolicyName + " - " + profileName.Trim();
        }

        public static bool IsCyretroConnectAccessPolicyName(string policyName)
        {
            return policyName != null &&
                (policyName == CyretroConnectAccessPolicyName || policyName.StartsWith(CyretroConnectAccessPolicyName + " - ", StringComparison.Ordinal));
        }

        /// <summary>
        /// The default Cyretro Connect profile is named after the SSID it connects to.
        /// </summary>
        public static string GetCyretroConnectProfileName(string ssid)
        {
            return string.IsNullOrWhiteSpace(ssid) ? "Cyretro Connect" : ssid.Trim();
        }

        /// <summary>
        /// The non-root user and group of the local server's container image.
        /// </summary>
        public static string GetContainerAppUserAndGroup()
        {
            return "1654:1654";
        }

        private static readonly List<MDMShieldModel> ShieldMDMDefinitions =
        [
            new MDMShieldModel("Intune", "Microsoft Intune", "", true, false, false, "Microsoft", true, false, false, false),
            new MDMShieldModel("Jamf", "Jamf Pro", "", false, true, true, "Jamf", false, true, false, true),
            new MDMShieldModel("Other", "Other MDM (static SCEP)", "", false, false, false, "", false, true, false, false),
        ];

        /// <summary>
        /// A fresh copy of every MDM definition, with its default selection.
        /// </summary>
        public static List<MDMShieldModel> GetShieldMDMList()
        {
            return ShieldMDMDefinitions.Select(definition => new MDMShieldModel(definition)).ToList();
        }

        /// <summary>
        /// The definition with the given key, or null when there is none.
        /// </summary>
        public static MDMShieldModel FindShieldMDMDefinition(string mdmKey)
        {
            return ShieldMDMDefinitions.Find(definition => definition.MDMKey == mdmKey);
        }

        /// <summary>
        /// The public CA certificates that every customer shares for RadSec, and their thumbprints.
        /// </summary>
        public static readonly List<string> SharedRadSecCertificateAuthorityPems =
        [
            """
        -----BEGIN CERTIFICATE-----
        MIIBrjCCAVWgAwIBAgIUMOnRJqWgBxSsRQ/rim4BtF+/gA4wCgYIKoZIzj0EAwIw
        JTEjMCEGA1UEAwwaU1NITWFuV2ViIFNoYXJlZCBSYWRTZWMgQ0EwHhcNMjYxMjEz
        MTAyMzQ2WhcNNDYxMjA4MTAyMzQ2WjAlMSMwIQYDVQQDDBpTU0hNYW5XZWIgU2hh
        cmVkIFJhZFNlYyBDQTBZMBMGByqGSM49AgEGCCqGSM49AwEHA0IABHEgkQVGksRX
        osBFjgNX5SqfGWPGUFyqGT4516t5f2hmSaCGEaW+Z7EdcIe4qplsgonec5jM3ArV
        iBXHD3mSjJ+jYzBhMB0GA1UdDgQWBBTyOe9kGsZjY0A6xK7taVe0+Gqv6DAfBgNV
        HSMEGDAWgBTyOe9kGsZjY0A6xK7taVe0+Gqv6DAPBgNVHRMBAf8EBTADAQH/MA4G
        A1UdDwEB/wQEAwIBBjAKBggqhkjOPQQDAgNHADBEAiBPmfmKQs/Ar2G/rGBx6U2c
        XJCqaCOebpDy3JbcfnVMaAIgJ0qu4usvQIs0RA8fLcPotxzUV0zgLlrovB3Yt1nc
        yik=
        -----END CERTIFICATE-----
        """
        ];
        public static readonly List<string> SharedRadSecCertificateAuthorityThumbprints = ["33E810D1635F667A7C2FE4F24721728514D43831"];
    }
}
