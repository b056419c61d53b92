/*
 * Holds the fixed option strings, lists and certificate usage models that the shared models use
 * for CA sources and endpoints, VLAN handling, username derivation, Wi-Fi security, EAP methods,
 * connect-app actions and cancellation prompts. Each value is either a compile-time const or a
 * static readonly field built once, the first time the static class is used. IsSharedInstance in
 * the same partial class reads SharedLicenses from here when it is called. Several lists are built
 * from consts, which may be declared anywhere. The EKU arrays, however, read object fields as the
 * type initializer runs, so their textual order below those fields matters.
 */
namespace SSHManWeb.Shared.Models
{
    public static partial class RadiusConstants
    {
        /// <summary>
        /// This can sit above the two consts it names, because consts are substituted at compile
        /// time rather than assigned at run time. IsSharedInstance looks an ID up here with exact,
        /// case-sensitive equality.
        /// </summary>
        public static readonly IReadOnlyList<string> SharedLicenses = [SharedLicense, GovSharedLicense];

        public const string AzSQLServer = "AzSQLServer";
        public const string AzLogAnalytics = "AzLogAnalytics";

        /// <summary>
        /// One value has GUID form and the other is a plain lowercase word. Nothing here normalizes
        /// case or GUID formatting, so callers must pass IDs spelled exactly this way.
        /// </summary>
        public const string SharedLicense = "22582f8e-bcd7-4adc-b12a-ba58b08fd528";
        public const string GovSharedLicense = "ezradius-gov";
        public const string ProductName = "EZRadius";
        public const string GA4ProductName = "ezradius";

        // Certificate Options
        public const string RadiusCentralCertSubject = "radius-central";
        public const string EZCA = "EZCA";
        public const string LocalCA = "Local CA";
        public const string CyretroCA = "Auto-Generated Certificate";
        public const string ShieldCA = "Shield";
        public static readonly List<string> CASources = [EZCA, LocalCA];
        public static readonly List<string> ShieldCASources = [ShieldCA, EZCA, LocalCA];
        public static readonly List<string> ServerCASources = [EZCA, LocalCA, CyretroCA];

        // EZCA Locations
        public const string EZCAGlobal = "https://portal.ezca.example/";
        /// <summary>
        /// Every base address here ends in '/', so a path appended to one must not begin with
        /// another slash.
        /// </summary>
        public const string EZCAEurope = "https://eu.ezca.example/";
        public const string EZCAAustralia = "https://au.ezca.example/";
        public const string EZCAGovernment = "https://portal.ezca-gov.example/";

        public const string EZIDTest = "https://ezca-test.example/";

        /// <summary>
        /// Commercial and government endpoints are kept in separate lists, and the government list
        /// holds a single entry. EZIDTest is in neither list.
        /// </summary>
        public static readonly List<string> EZCALocations = [EZCAGlobal, EZCAEurope, EZCAAustralia];
        public static readonly List<string> GovernmentEZCALocations = [EZCAGovernment];

        // VLAN Options

        public const string AssignStaticVLAN = "Assign Static VLAN";
        public const string AssignDynamicVLAN = "Assign Dynamic VLAN (From Certificate Value)";
        public const string NoVLAN = "Do not assign VLAN";

        /// <summary>
        /// The list order is static, none, dynamic, which differs from the order the constants are
        /// declared in. Code that takes the first element therefore gets AssignStaticVLAN.
        /// </summary>
        public static readonly List<string> VLANOptions = [AssignStaticVLAN, NoVLAN, AssignDynamicVLAN];

        // Username Derivation

        public const string AADUserKey = "AADUser";
        public const string AADUserGroupsKey = "AADUserGroups";
        public const string AADDeviceKey = "AADDevice";
        public const string IntuneHealthKey = "IntuneHealth";
        public const string EntraID = "Entra ID";

        public const string UPN = "User Principal Name";
        public const string Alias = "Alias";

        public static readonly List<string> DefaultUsername = [Alias, UPN];

        // Wifi Profile Security

        public const string Windows = "Windows";
        public const string Apple = "Apple";
        public const string Android = "Android";
        public const string WPA2Enterprise = "WPA2 Enterprise";
        public const string WPA3Enterprise = "WPA3 Enterprise";
        public static readonly List<string> WifiSecurityOptions = [WPA2Enterprise, WPA3Enterprise];

        public const int AppleScepKeyUsage = 5;
        public const int AppleScepRetries = 3;
        public const int AppleScepRetryDelaySeconds = 30;

        // Eap Options

        public const string RadSecSharedSecret = "radsec";
        public const string EAPTLS = "EAP-TLS (Certificate)";
        public const string EAPTTLS = "EAP-TTLS (Password)";
        public static readonly List<string> EAPOptions = [EAPTLS, EAPTTLS];
        public static readonly string[] IdentityProviderOptions = [EntraID];


        // EKUs

        public static readonly RadiusEKUModel AnyEKU = new()
        {
            Oid = "2.5.29.37.0",
            Name = "Any",
        };

        /// <summary>
        /// Each Oid is a standard dotted X.509 extended key usage identifier, and AnyEKU above
        /// carries the anyExtendedKeyUsage OID. The Name strings are display labels only.
        /// </summary>
        public static readonly RadiusEKUModel ClientAuthenticationEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.2",
            Name = "Client Authentication",
        };

        public static readonly RadiusEKUModel ServerAuthenticationEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.1",
            Name = "Server Authentication",
        };

        /// <summary>
        /// This reads ServerAuthenticationEKU while the type initializer runs. It must stay below
        /// that field, or it would read the field before it is assigned.
        /// </summary>
        public static readonly string[] ServerCertificateEKUs = [ServerAuthenticationEKU.Oid];

        public static readonly RadiusEKUModel CodeSigningEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.3",
            Name = "Code Signing Authentication",
        };

        public static readonly RadiusEKUModel EmailProtectionEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.4",
            Name = "Email Protection Authentication",
        };

        public static readonly RadiusEKUModel IpSecEndSystemEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.5",
            Name = "IP Sec End System Authentication",
        };

        public static readonly RadiusEKUModel IPSecTunnelEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.6",
            Name = "IP Sec Tunnel Authentication",
        };

        public static readonly RadiusEKUModel IPSECUSERNEKU = new()
        {
            Oid = "1.3.6.1.5.5.7.3.7",
            Name = "IP Sec User Authentication",
        };

        public static readonly RadiusEKUModel SmartCardLogonEKU = new()
        {
            Oid = "1.3.6.1.4.1.311.20.2.2",
            Name = "Smart Card Logon",
        };

        public static readonly RadiusEKUModel KDCAuthForDCsEKU = new()
        {
            Oid = "1.3.6.1.5.2.3.5",
            Name = "KDC Authentication",
        };

        /// <summary>
        /// Holds all ten EKU models above, in declaration order; ServerCertificateEKUs is not one
        /// of them. It must stay after every field it lists, or it would capture their unassigned
        /// default values.
        /// </summary>
        public static readonly RadiusEKUModel[] RegularEKUs = [
            AnyEKU,
            ClientAuthenticationEKU,
            ServerAuthenticationEKU,
            CodeSigningEKU,
            EmailProtectionEKU,
            IpSecEndSystemEKU,
            IPSecTunnelEKU,
            IPSECUSERNEKU,
            SmartCardLogonEKU,
            KDCAuthForDCsEKU];

        /// <summary>
        /// A fixed identity record built once at type initialization and shared by every caller.
        /// Its IDs, names and email are literals and are not read from any claims principal.
        /// </summary>
        public static readonly UserInfoFromClaimsModel AutomationUser = new UserInfoFromClaimsModel()
        {
            TenantId = "00000000-0000-0000-0000-000000000000",
            UserGuid = "00000000-0000-0000-0000-000000000000",
            UserName = "Cyretro Automation",
            FirstName = "Cyretro Automation",
            Email = "support@cyretro.example",
            Type = "User",
        };

        #region EZRadius Central

        public const string InstalledProfileAction = "Profile Installed";
        public const string InstalledCertificateAction = "Certificate Installed";
        public const string InstalledRootCertificateAction = "Root Certificate Installed";
        public const string RemovedProfileAction = "Profile Removed";
        public const string RemovedCertificateAction = "Certificate Removed";
        public const string UpdatedApplicationAction = "Application Updated";
        public const string LoginAction = "Login";
        public const string RefreshedApplicationAction = "Refreshed Application";
        public const string BackgroundSyncAction = "Background Sync";
        public const string EnrolledInPushNotificationsAction = "Enrolled In Push Notifications";
        public const string UnenrolledInPushNotificationsAction = "Unenrolled In Push Notifications";

        /// <summary>
        /// Holds all eleven action strings. The three subset lists below cover seven of them: two
        /// push, two profile and three certificate. UpdatedApplicationAction, LoginAction,
        /// RefreshedApplicationAction and BackgroundSyncAction appear only in this full list.
        /// </summary>
        public static readonly List<string> CyretroConnectActions =
        [
            InstalledProfileAction,
            InstalledCertificateAction,
            InstalledRootCertificateAction,
            RemovedProfileAction,
            RemovedCertificateAction,
            UpdatedApplicationAction,
            LoginAction,
            RefreshedApplicationAction,
            BackgroundSyncAction,
            EnrolledInPushNotificationsAction,
            UnenrolledInPushNotificationsAction
        ];

        public static readonly List<string> CyretroConnectPushNotificationActions =
        [
            EnrolledInPushNotificationsAction,
            UnenrolledInPushNotificationsAction
        ];

        public static readonly List<string> CyretroConnectProfileActions =
        [
            InstalledProfileAction,
            RemovedProfileAction
        ];

        public static readonly List<string> CyretroConnectCertificateActions =
        [
            InstalledCertificateAction,
            InstalledRootCertificateAction,
            RemovedCertificateAction
        ];

        /// <summary>
        /// Written as a distinguished name with the CN= prefix, so any comparison with a
        /// certificate subject has to use that same form.
        /// </summary>
        public const string CyretroConnectCertificateSubjectName = "CN=cyretro-connect";
        #endregion

        #region Wifi Profile Email
        /// <summary>
        /// Ends with a space, so text appended directly to it stays separated from the prefix.
        /// </summary>
        public const string WifiProfileCertificateNamePrefix = "EZRADIUS-SelfService ";
        public const string EZRadiusCentralDecryptionKey = "SharedDecryptKeyEZRadiusCentral";
        #endregion

        public const string CancellationWarningText = "Cancelling this subscription will deactivate RADIUS authentication for all associated network policies and users. Existing certificates will stop being honored by your RADIUS endpoints. Proceed with caution.";
        public const string CancellationAcknowledgementText = "I understand that all associated policies and users will lose RADIUS access";
        public const string CancellationPlaceholderReason = "Please let us know why you are cancelling your EZRADIUS subscription";

        /// <summary>
        /// Six options, each pairing a reason label with follow-up text. "No longer need RADIUS"
        /// passes string.Empty as its follow-up, so code that displays the second value has to
        /// allow an empty one.
        /// </summary>
        public static readonly IReadOnlyList<CancellationReasonOption> CancellationReasonOptions =
        [
            new CancellationReasonOption(
                "Just evaluating / testing complete",
                "Wrapped up your evaluation? Speak with a Cyretro engineer — we would love to hear your feedback and answer any questions before you go."),
            new CancellationReasonOption("No longer need RADIUS", string.Empty),
            new CancellationReasonOption(
                "Difficult to set up or configure",
                "Setup giving you trouble? Book a free call with a Cyretro engineer — we'll walk you through your configuration and get you up and running."),
            new CancellationReasonOption(
                "Too expensive",
                "Concerned about cost? Let's talk before you go — A Cyretro engineer can review your usage and help you find the right plan for your budget."),
            new CancellationReasonOption(
                "Missing features I need",
                "Not finding what you need? Book a free call with a Cyretro engineer — we can show you hidden capabilities or share what's coming on our roadmap."),
            new CancellationReasonOption(
                "Other",
                "Whatever the reason, we'd like to help. Book a free call with a Cyretro engineer to review your setup — no commitment, no pressure."),
        ];
    }
}
