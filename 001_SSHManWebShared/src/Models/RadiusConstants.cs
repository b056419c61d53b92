/*
 * Defines role names, audit and SIEM action strings, instance statuses and alert texts, and the
 * licensing certificate chains for the same static class. Three helpers work over this data:
 * IsSharedInstance checks an ID against SharedLicenses, GetManageWifiProfileEmailsURL joins a
 * portal base to a fixed page path, and GetAllowedLicenseCAs picks which list of PEM certificates
 * to allow from a home tenant ID. SIEMEvents maps each SIEM event name to its model type. Static
 * readonly fields here are initialized in textual order. References across the partial
 * declarations go only to consts, which need no run-time initialization.
 */
using System.Security.Claims;

namespace SSHManWeb.Shared.Models
{
    public static partial class RadiusConstants
    {
        public const string Owner = "Owner";
        public const string LogsReader = "LogsReader";
        public const string Edit = "Edit";
        public const string Delete = "Delete";
        public const string NetworkAdmin = "NetworkAdmin";
        public const string LocalUserSelfServiceMarker = "SelfService";

        public const string DeleteSubscription = "Delete Subscription";
        public const string AdminDeleteSubscription = "Subscription Deleted by Administrator";
        public const string AutoDeleteSubscription = "Subscription Deleted by Automation";
        public const string CyretroConnectAllTenantsID = "f0603042-b40d-43bd-a867-d0ba3b76ef56";
        public const string RadiusAgentCertificateTag = "RADIUS Agent Certificate";
        /// <summary>
        /// Written in distinguished-name form with the CN= prefix, like
        /// CyretroConnectCertificateSubjectName.
        /// </summary>
        public const string ServerCertificateSubject = "CN=EZRADIUS";
        public const int ServerCertificateRenewalWindowInDays = 16;

        public const string CyretroAdminAccessSubscriptionOwners = "Subscription Owners";
        public const string CyretroAdminAccessAuthenticationLogs = "Authentication Logs";
        public const string CyretroAdminAccessAccountingLogs = "Accounting Logs";
        public const int CyretroAdminJustificationMinLength = 10;
        public const int CyretroAdminJustificationMaxLength = 1000;
        /// <summary>
        /// Starts with '/'. GetManageWifiProfileEmailsURL relies on this after it trims every
        /// trailing slash from the base.
        /// </summary>
        public const string ManageWifiProfileEmailsPage = "/ManageWifiProfileEmails";

        public const string InstanceCreated = "Instance Created";
        public const string InstanceDeleted = "Instance Deleted";
        public const string InstanceCreating = "Instance Creating";
        public const string InstanceDeploying = "Instance Deploying";
        public const string InstanceDeployed = "Instance Deployed";
        /// <summary>
        /// Holds each of the five status constants exactly once, with InstanceDeployed first rather
        /// than in declaration order.
        /// </summary>
        public static readonly List<string> InstanceStatuses = [InstanceDeployed, InstanceCreated, InstanceDeleted, InstanceCreating, InstanceDeploying];
        public const string InstanceDownAlert = "EZRadius is DOWN!!";
        public const string InstanceBackUpAlert = "Resolved - EZRadius is back UP!!";
        public const string ApplicationNotRegistered = "The Application is not registered in the tenant, please register the application in the tenant";
        public const string RSA4K = "RSA 4096";
        /// <summary>
        /// Declared static readonly instead of const because a TimeSpan cannot be a compile-time
        /// constant. Its value of five minutes is built once at type initialization.
        /// </summary>
        public static readonly TimeSpan CallHomeInterval = TimeSpan.FromMinutes(5);

        public const string UserDeleted = "User Deleted";
        public const string UserPasswordRetrievedAdmin = "User Password Retrieved by Administrator";
        public const string UserCreated = "User Created";
        public const string UsesPasswordChange = "Password Change";

        public const string SIEMAdministratorEvent = "EZRadiusAdministrator";
        public const string SIEMPolicyEvent = "EZRadiusPolicy";
        public const string SIEMWifiProfileEvent = "EZRadiusWifiProfile";
        public const string SIEMMacAddressProfileEvent = "EZRadiusMacAddressProfile";
        public const string SIEMAuthenticationEvent = "EZRadiusAuthentication";
        public const string SIEMAccountingEvent = "EZRadiusAccounting";

        /// <summary>
        /// These audit action names are PascalCase with no spaces, unlike the spaced texts such as
        /// UserDeleted above. Stored or compared values must use these exact strings.
        /// </summary>
        public const string NotAuthorized = "NotAuthorized";
        public const string SubscriptionUpdated = "SubscriptionUpdated";
        public const string ServerCertificateCreated = "ServerCertificateCreated";

        public const string PolicyUpdated = "PolicyUpdated";
        public const string PolicyDeleted = "PolicyDeleted";

        /// <summary>
        /// The values spell "WiFi" with a capital F, while the constant names use "Wifi". Any
        /// search by value has to use the value's spelling.
        /// </summary>
        public const string WifiProfileCreated = "WiFiProfileCreated";
        public const string WifiProfileUpdated = "WiFiProfileUpdated";
        public const string WifiProfileDeleted = "WiFiProfileDeleted";

        public const string MacAddressProfileCreated = "MacAddressProfileCreated";
        public const string MacAddressProfileDeleted = "MacAddressProfileDeleted";

        public const string SubscriptionAuthenticationBlocked = "SubscriptionAuthenticationBlocked";
        public const string SubscriptionAuthenticationUnblocked = "SubscriptionAuthenticationUnblocked";

        public const string LocalServerCreated = "LocalServerCreated";
        public const string LocalServerUpdated = "LocalServerUpdated";
        public const string LocalServerDeleted = "LocalServerDeleted";
        public const string LocalServerSetupPackageRequested = "LocalServerSetupPackageRequested";
        /// <summary>
        /// A day count separate from ServerCertificateRenewalWindowInDays (16) above. The two are
        /// independent constants.
        /// </summary>
        public const int MinimumLocalServerCertLifeDays = 12;

        /// <summary>
        /// Returns true only for an exact, ordinal, case-sensitive match against the two entries of
        /// SharedLicenses. For example, "ezradius-gov" gives true, "EZRADIUS-GOV" gives false, and
        /// null or any other ID gives false.
        /// </summary>
        public static bool IsSharedInstance(string instanceID)
        {
            return SharedLicenses.Contains(instanceID);
        }

        /// <summary>
        /// Maps each of the six SIEM event names above to its model Type, so an event name string
        /// can be turned into a type at run time. The default comparer makes lookups
        /// case-sensitive. A repeated key in this initializer would throw ArgumentException during
        /// type initialization, which would surface as TypeInitializationException on first use of
        /// the class.
        /// </summary>
        public static readonly Dictionary<string, Type> SIEMEvents = new Dictionary<string, Type>()
                                                {
                                                    { SIEMAdministratorEvent, typeof(SIEMAdministratorEventModel) },
                                                    { SIEMPolicyEvent, typeof(SIEMPolicyEventModel) },
                                                    { SIEMWifiProfileEvent, typeof(SIEMWifiProfileEventModel) },
                                                    { SIEMMacAddressProfileEvent, typeof(SIEMMacAddressProfileEventModel) },
                                                    { SIEMAuthenticationEvent, typeof(SIEMAuthenticationEventModel) },
                                                    { SIEMAccountingEvent, typeof(SIEMAccountingModel) },
                                                };

        /// <summary>
        /// TrimEnd removes every trailing '/', so "portal/" and "portal//" both become "portal".
        /// The page path then adds exactly one slash, giving "portal/ManageWifiProfileEmails". An
        /// empty base yields only the path, and a null base throws NullReferenceException from
        /// TrimEnd.
        /// </summary>
        public static string GetManageWifiProfileEmailsURL(string portalURL)
        {
            return $"{portalURL.TrimEnd('/')}{ManageWifiProfileEmailsPage}";
        }

        /// <summary>
        /// An array of lowercase labels whose first entry is the const GA4ProductName. That const
        /// is inlined at compile time, so declaration order does not matter. A case-sensitive
        /// lookup here matches only lowercase input. Array elements stay assignable despite
        /// readonly.
        /// </summary>
        public static readonly string[] BlockedHostingSubDomains = [GA4ProductName, "ezradiuscentral", "ezradiuscentraldev", "ezradiuscentraltest", "ezradiuscentralprod", "prod", "dev", "test", "cyretro", "keytosdev", "portal", "eu", "us", "asia", "southeastasia", "australia", "canada", "ca", "au", "uk", "france", "germany", "radius"];

        /// <summary>
        /// Mixes region codes such as "us-east-1" with plain area names such as "canada" and "south
        /// africa", which contains a space. The entries therefore cannot all be treated as region
        /// codes.
        /// </summary>
        public static readonly List<string> AWSLocations = ["us-east-1", "us-east-2", "us-west-1", "us-west-2", "canada", "brazil", "eu-west-1", "eu-west-2", "eu-west-3", "eu-central-1", "eu-north-1", "south africa", "australia", "india"];

        public const string CertificateAudience = "https://agent.cyretro.example";

        // Certificate Chain for licensing.

        const string LinuxRoot = @"-----BEGIN CERTIFICATE-----MIIFYTCCA0mgAwIBAgITAPqCsZ6+jGIbku/W7gi7YVuffzANBgkqhkiG9w0BAQsFADAVMRMwEQYDVQQDDApsaW51eHJvb3QyMB4XDTI0MDExNjAwMDAwMFoXDTM0MDExNjAwMDAwMFowFTETMBEGA1UEAwwKbGludXhyb290MjCCAiIwDQYJKoZIhvcNAQEBBQADggIPADCCAgoCggIBAKdht2Ub4lvwo792GOLFbEgPIET0gV8nq6/hPh3NWGjYidiw2z52Gysh0a+tTP3uVXg9sE1FD7AO+cF7xSWJ40yQGUF2t0rXyUAF2I00mhE6FRRosceYcdX5cnPGDJqUSG8bF8FEyN1YFz2+pzfPNHHoY0GRfrKiwl/68mk5si8+ciyxY8gg9FP7it1M0KROcv5Ne2Ajw4bAga7Jj5Ov8I7I1rwP2rBYANwSW7EgKI9cOncJPsuAW+Cz6qOqOfSicHE6Q9PCVBbpLh3VgqF9H/vx4VCp7R1Peu0Lvf8bdkBuQhVRiAigQpdKDuh7iaNfnPFVu/r9MVzMNAc20rHFrBseLBormXyNdtVe1SjCu7K39ZNjURh2KbVXQRi+auhOiooMRkMnIL+zWzUYmorANBOrO/somgrqe177K4980Iu++67eC+UGL8qi99F+/UUF1lSFo6C10UzYyR65og5/N/uc/y2HhW38as14W4xDxHICmqkrj3ZJzRuEZiZpV1K+A5hTxrS72gY3zHhCTYlprt0eiEbAdrdx4U7BDDm0C2ekX1kZVEtpoUValobAC+qcd4uog7ctbCj3FlIXF6Ci0LvQXnfi0HhIpOrOonN1lzm/OCCzBXUqYisZmvsr64j6aAn0zXP/7ITrtMZRDDxqWiqb0wf5vu+A0UrxmPlO2tfXAgMBAAGjgakwgaYwHQYDVR0OBBYEFNI/6xZD7mRGjRRZPUggBO5BiG6VMA4GA1UdDwEB/wQEAwIBpjBkBgNVHSUEXTBbBggrBgEFBQcDAgYIKwYBBQUHAwEGCCsGAQUFBwMDBggrBgEFBQcDBAYIKwYBBQUHAwUGCCsGAQUFBwMGBggrBgEFBQcDBwYKKwYBBAGCNxQCAgYHKwYBBQIDBTAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4ICAQAQEkvbzLB6skbrSKzyLwAI7r2KZQ2z+wONMKqcqSKRXvD51HhrA/agPaylLqCE2VZfx3oC7jpXx4J85r5HT1jqpNRvHX7+W6udhj/xp3hxBa6Oqzx9kBEkik+wWy0KuCgxzGy1F1p29lkFTllOSYRiyGvWVYWPe9eHpmHe68+CVYdMO7bLW0uVuhzN1+4xbNIc9s4JomxFgr2v5DyY3ouwOIjfoi++1xFrKNJ/OlM3gxM86A1gM84wntxpol7dsyV7YUhFDM24qhOCHGTEmAsTS4Uccx8dy1v9dXWlsLHQ+2nSXDdDEpCL9kBqiK+UCiWKG1FPgW27f5cImqBP3/INHYbHHzUsb0JpAnDADUOEkXO815T7kJlKkWdKLm3/2xpKFlGLT5T8SKpp+2rtlDrpouLXc5OjYQxvzSS6Md4iEGkbVmYSFDsrufO6XO478fTTs+QpR6G5vF/by8MGb3SBCg0zlSiG3NeWphhMpxWroRmAXfLS/HUV+py1GHBXpjH+cEo4Zb1A7m5eSEkXM/QgACb/dXFyLRQYM8Cv9RERtZFo2Kk7kPYVwwSlB2QHGYn6khrBQqtz7NscSb3rWFQNh2hnauWkThkLMuNG+M1JI8wMjhIK2BvMiGzTj83u0tbFGXQOoGcJu5UKeJYWb/WFTo1SSoL2mEsSffUCCE+wdQ==-----END CERTIFICATE-----";
        /// <summary>
        /// Each certificate constant is PEM framing with the header, base64 body and footer on one
        /// line and no line breaks. These consts are private and reach callers only through the
        /// lists below.
        /// </summary>
        const string LinuxIssuing2 = @"-----BEGIN CERTIFICATE-----MIIGVDCCBDygAwIBAgISC3Uiw+Eu2bFciFys0E8YoUfIMA0GCSqGSIb3DQEBCwUAMBUxEzARBgNVBAMMCmxpbnV4cm9vdDIwHhcNMjQwMTE2MjIxMDMwWhcNMjkwMTE2MjIxMDIyWjAVMRMwEQYDVQQDDApsaW51eCBzdWIyMIICIjANBgkqhkiG9w0BAQEFAAOCAg8AMIICCgKCAgEAuukQKix4GaE/kVKq8gi9OPBYKCXLHZXsyvy3ZVB5B8sfG5eJYjZeXGW3DbiUGx0LN/3uMPadAaFZ/l1Lqx4lsXxzD+hk7HXPgBB0n2j0bXRURaLXGFQ/a4Id21TW1lY50/wx17ftKuTUlmJo4ToNJzNSFFdmaVZBjNwo0PBT3eWE+dD8ot2/fzvH9ByipZ9p/jn2638/eLYj8JYbaqFe+2OF8kv+oRekZ+6rrxWxjJP10YxRclvJZinAFGiA9cIAVIV/aOSQtj8fXgc0+cZnNMB7eqMTxI+A6V1+hD2WwjcGZj1pC7NRFISagI6SQS+ikL+v5FAa0jyh/UgGL/L0tm8GwsGN19bV0ornS1gEh6/cdX5aiRrewlNVJzUIHRgjWHZlg8RPtlqmoYpuDjeiVDgpSg2HAye/2MlduB1Ro5NEOXR4kVD9GrL50506gy7BeuDJMeoDb9CX2HI+7eEy4TxosFIRZ5kFCMPMvyqJawqu2K2vaZ2Lde0Vn3SaZD0I2I5VVo4pVzd64JMVJoXAc6x4OAQ7OjDEpGH/O5M/S+eEi7mt0jyLf3NTFEtj3MQFCH+QJFY6TGscghjvNLubLB1F57UA7buLCj+s5XMUGFtfyFhN8DcvNm0LQvAJ+5tZu1Mq/xyZJU7mlyOHlP3vjKA4V9wch+ot3zw/PKyVCzcCAwEAAaOCAZwwggGYMB0GA1UdDgQWBBSx7PG6gKkD6r1CAZ71iIJFz2rOYzAfBgNVHSMEGDAWgBTSP+sWQ+5kRo0UWT1IIATuQYhulTBeBggrBgEFBQcBAQRSMFAwTgYIKwYBBQUHMAKGQmh0dHA6Ly9jZXJ0LmV6Y2EuaW8vY2VydHMvZDM4ZjhkZTctMjllNC00MTAxLWEwZmUtZDRkYTYyZTQ4MjgyLmNlcjARBgNVHSAECjAIMAYGBFUdIAAwDgYDVR0PAQH/BAQDAgGmMGQGA1UdJQRdMFsGCCsGAQUFBwMCBggrBgEFBQcDAQYIKwYBBQUHAwMGCCsGAQUFBwMEBggrBgEFBQcDBQYIKwYBBQUHAwYGCCsGAQUFBwMHBgorBgEEAYI3FAICBgcrBgEFAgMFMFwGA1UdHwRVMFMwUaBPoE2GS2h0dHA6Ly9jcmwuZXpjYS5pby9jcmxzL2M5MGFkNzcyLWIxZWEtNGNjMi04NWUyLTI4NjA3ZmU1NzQyYi9saW51eHJvb3QyLmNybDAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4ICAQBQVK1h8jaHKRUmxw/NU2VPqex9mUZDJiPmsbyZh/BnzKg3zu6A40chsh109tHZLGR877z+D+LYeAkgPLviZJ6WhAL4SDVIGb7dmBFuD+u9BJ6YvAcHAsvn8aOGMAsR6BUspUuRGr9zehbTd9sYZTxMGJKtSRFmUuy88YydCAg/xLtXqKlE1OWG9KABpCJ301fwmiBSRIoFMcepSPs43/7OgpF4Do8aJacu0CqoPZ0JJrTZI3GJEZOTwTsa43/MmInaM6L/Nl7HLVFPnECESG8yJ+Gf4hzbIA7tDUrKFFqrByrETLRbFwaqIiwuFIqlNfRFvq7r9DcixVuuQlS1Rl7TQ9KWpxVvPEl2SQXwJ8FJeHCGCUIMm0qGZWA/C3iINyvqGX5rVpFEeyev77yWD59PZkPqPLvCEE4EZBS7nzgKrgl9SF14bGZ//caBo3Z1RdT1VZKKGN2Cs1WIZzMVXGSLdt9+COtM3IGuQ2vi2sEvTcVpCEQXtinLyhHIsfTqbTXH9VSugR0kMlVv1QDX2MOhW+6S9NmgIq4PpQbMszPBMqJ7PPYJACkCJp2ypwmM2EIxK0RGx6ITFM5/sAXQ3rCPURQg2XW9C5/8+TZHp+ppyFMrftd0cb0elEkzJ2yEU5ITjScBDUCspFT6qgsPobHCCH4f1jYNgRqpquz92oMdBg==-----END CERTIFICATE-----";

        private const string LicensingSub = @"-----BEGIN CERTIFICATE-----MIIGzzCCBLegAwIBAgITAIRiJe9ICUe2Np9r2n66B+BXODANBgkqhkiG9w0BAQsFADBJMQswCQYDVQQGEwJVUzEPMA0GA1UECgwGS2V5dG9zMREwDwYDVQQLDAhTZWN1cml0eTEWMBQGA1UEAwwNS2l0b3NBTUUgUm9vdDAeFw0yNDA0MDMyMDM1NDRaFw0yODA0MDMyMDM1NDRaME4xCzAJBgNVBAYTAlVTMQ8wDQYDVQQKDAZLZXl0b3MxETAPBgNVBAsMCFNlY3VyaXR5MRswGQYDVQQDDBJLaXRvc0FNRSBsaWNlbnNpbmcwggIiMA0GCSqGSIb3DQEBAQUAA4ICDwAwggIKAoICAQCE/qZNUeq3v9olTbT7EKmXhwtpRnnYRoVY8Y9w8ex4fRo4wbYAPB8zhNbspd+oVFec32LeC2p7zpHecIyQmwqDtG6/LymehutIjaXUa3wIc9aBaTZPSXFbBTDzoVt7ppSWURuDPghX55KqjViVmlvk2EQb48Z7aTURcfO4msUZ73+UtgJVzdPIj//MIFIniLokAb9AD2QZ7msx4f4KydY6CaYqbx0NEzijPSXBLMMpc6uklZ5lSv4HDIDnBVHm0PqXoTHNe8GgQQOOxy8D1dtv/eis+9VZv6BQCVo6wBXH5G3QYwmqt+Bg5c7aUid9fxHI1sQhambVEFgjtP3mp+b1CtQ4S/0dZbSJ1SdtlSZauXqfaonN7S53ph2lUFL4wCSxZYwWjgYrMczwAv53yJD/IHj2vGlsfiUDi7LuVVPDwd0pGqbJS5Ji6pWYlUcKVEsl/SRg/qhBfP1JjFz4AfcBSNsXX9ibLwW21rataYJ2/nH1IJy0VFR1L7vGNIZBr5MmKb9WaoSTU8JujFRrAbfLw7cjlpT+NJdCY+X3dAJUZtRE13811MIeGzTiF29VHq1az1FVWSli+gD8gG7GJQnhALcULsKZm2CFDyErw4e6W9CyNG68tJXxZYPJ/HVUO/gEsOf8m3EJzG26hD4MToKVSfZt0ZcfjWW4CPO7TdL3WQIDAQABo4IBqTCCAaUwHQYDVR0OBBYEFJpDjVbOrgzoctZFiuvnkxxjtWDtMB8GA1UdIwQYMBaAFNWJcHdTlZuVF5IwbZUihatRCzDcMF4GCCsGAQUFBwEBBFIwUDBOBggrBgEFBQcwAoZCaHR0cDovL2NlcnQuZXpjYS5pby9jZXJ0cy80MWRlMjIyYi02MGEyLTRjZWYtYjkyNi0xMGMwNDc4Y2Q3YmEuY2VyMBEGA1UdIAQKMAgwBgYEVR0gADAOBgNVHQ8BAf8EBAMCAaYwbwYDVR0lBGgwZgYIKwYBBQUHAwEGCCsGAQUFBwMCBggrBgEFBQcDAwYIKwYBBQUHAwQGCCsGAQUFBwMFBggrBgEFBQcDBgYIKwYBBQUHAwkGCCsGAQUFBwMBBgorBgEEAYI3FAICBggrBgEFBQcDCDBeBgNVHR8EVzBVMFOgUaBPhk1odHRwOi8vY3JsLmV6Y2EuaW8vY3Jscy8wZGNlZDg0Ni1iZTNjLTRmMTUtYTExMi1hNmU4MmUxOTUzYTkvS2l0b3NBTUVSb290LmNybDAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4ICAQA70PHOXD7mhPjaVEB67MZGl4Ro75ogp469k94+LPs4H+Fqx7KHl4zhExmbqSfXd9choNZuG8PyFrXHKalZHb+egdNoCHswucllBrZtlRMa2NZ85CecEWtym/wVEg7MvRYV5xQPTeMaUtJ7rppOuqTxH0SZQdhWSrxSmcznm7Ftqts2xsMYnCD+isMAqlUPvDrzbcEkFRW13KizQDyiSenmorwLTuyjH+2oZyarYMA+rGnEUeQu+mIyxlOU11XlNuYKgWqE3Jp6JKvKqFclhCA+aZlcj+YrNmRkf+WmkwYu6hEhEt9AFh7a2uu2PW6SMbpa3d5np1uWMy2KbT/gtDqgG0lIV0OYUoEG5E8IDS+58M3FQAP/3xogSU4Uw+kr0k3eQNlvs2bZnVZfGrgNBJ1Ay0ovbvYY6nSj2PXtKt0yg7qucXyNHQvRyWzXp8rLYcRurpO98b1dffz7kPL+WOzd2uE7NteiN2nJ7fHvkQVpfU5L36ZJVrrVyKkaywtsLi3lwUTiyaGD6A6UuYhKkyEzvz1XOg6Zz5QgPEqB1VAdMd/p0NhOh0xi42JqXEJMZfo9m9D/YbExmZsU/EL2kbPw3ySMcKwL06m89KBKp02hfj3nm4M6lX9l/q6nbOMleCHb6ro5I3uV2eLlxHAZBfbT13KzDapFdCCwhEjdqfNUUg==-----END CERTIFICATE-----";
        const string LicensingRoot = @"-----BEGIN CERTIFICATE-----MIIF1DCCA7ygAwIBAgITAM06dofyxjzQzadC36jH3oy08TANBgkqhkiG9w0BAQsFADBJMQswCQYDVQQGEwJVUzEPMA0GA1UECgwGS2V5dG9zMREwDwYDVQQLDAhTZWN1cml0eTEWMBQGA1UEAwwNS2l0b3NBTUUgUm9vdDAeFw0yNDA0MDMwMDAwMDBaFw0zNDA0MDMwMDAwMDBaMEkxCzAJBgNVBAYTAlVTMQ8wDQYDVQQKDAZLZXl0b3MxETAPBgNVBAsMCFNlY3VyaXR5MRYwFAYDVQQDDA1LaXRvc0FNRSBSb290MIICIjANBgkqhkiG9w0BAQEFAAOCAg8AMIICCgKCAgEAqdzPS/9N5Mza0+gzKWUFdLlcBI4z8RolAcGGhUD1ss/L4XgPgcazN4L6NFY/fA/uL9XgE084LjYVqH7c35o6pD7Uj/nWyPjphBfJJdUh5kzAfKMUvJk0HZDTZtj/FchwTsiea2Ob02QiBvQNV1ugfQIUAWLY9Ezmj6yd8BDIm9oiIh5K+ItANhncNJQSb0MNbvr5gsM82bFETuudiiYScCM80lSGXTpGLYaASd1NCg8ID6/AU3Y2+n6jC4igEXg04iH8YxAIW6aoqVYScGfZlB036cROHu3nN4DlmWEhJYPpnNWTrZieUdh6iO0nzvQpaGt//7UGwd/QuVf7+s+9a6WfQjnKdQkwTBS+N0hlkiwxI+eZKTS8WW56UlGMO+hm3LYtuNiqsz6uT3+1c7sO723llryCQrAOWCEzK60k4ri2OkZIoLg7Z4boM/LS/RO5s6W7kzkKmqqEkJSGNnNyrF+5hN4s6+h6DeS3GunMLM9XFHF2mBkRMPopF+GaGc+y9tvE/KL0t1dKsSvTtN1q6piu5X7Isu2jZvXEHo89BahFgb9Gu8OAms0lAVswd2Ls9/96L7xQTZscy/WBtcYszlGF2PZzn9P+ggmCRJAZyk/i5hgAPwfoYQQ1TqPLH4dnOaj/8xgf1gDfBXKMSp7Wz2XGNzG8+5m+Re5LKeczw1cCAwEAAaOBtDCBsTAdBgNVHQ4EFgQU1Ylwd1OVm5UXkjBtlSKFq1ELMNwwDgYDVR0PAQH/BAQDAgGmMG8GA1UdJQRoMGYGCCsGAQUFBwMBBggrBgEFBQcDAgYIKwYBBQUHAwMGCCsGAQUFBwMEBggrBgEFBQcDBQYIKwYBBQUHAwYGCCsGAQUFBwMJBggrBgEFBQcDAQYKKwYBBAGCNxQCAgYIKwYBBQUHAwgwDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAAOCAgEAE4DGXhhaWOv9I3FoWyjiK02+R0B7Ksa5VgcrUz/gED6QH+4cTKTzpXoa8i/v5b+h1IYz+xCf2b5yMmALWAvSngWVsbleEbqA0SbV6rx0Ek46Ws55YHOW4PQgn1nX9RP5+I1arh1h0p/a1KnpixzfiYscltn7uDZptp6A5/8tKr8so12r+RFzw1LEI6FDZGKRDTFJLDD/+c9culpoDO4lU7k6gd97XWu2g7+x0r60U3hRKjCTrsGB0dQcnZCT9DxsvyXQqNP3lekHI5z2Fv5+Mclxf4IQh4Fao/LtX6qDjdv2afKjlK1UVV6O69/9idkJ18gJ5K3on3lXFy04Af9QOHKt6/Itgvm1+3D8+C4VD7I2O9kyUov342QhyIv/8cfbz16P/5xBLDFTPcSiG+ddlWeA7dXJXTTxQW1s4zGqIn07Nl9ifq/l3eIyG2TpWbaFazhDTlZeOTcFS5+w82Fm82gu2D/6eVERHxo/uEmZJa3OKI6VHDo9cNkWVdJ7QDRD+xW2MoZzV4seNFawsgVPZVoWqX2r2qhD5L95dCXayYJH6CxwED6KzAEsr5kpyxb0lJbzU+AROPwFNP8VFFGbgc4jAEPPDvzlzy1+xnR77yU1gGKFb+F+61KA6qG96Ynq94Jyd0CwDDXpHp3jeFljFNbLUwxfgFMf1dj3OTkkuoY=-----END CERTIFICATE-----";

        /// <summary>
        /// The development list holds the two licensing PEMs followed by the two Linux PEMs, and
        /// the production list holds only the licensing pair. AllowedLicenseCAs refers to the same
        /// List object as ProductionLicenseCAs, not a copy. It must stay declared after that field,
        /// or it would be null.
        /// </summary>
        private static readonly List<string> DevelopmentLicenseCAs = [LicensingSub, LicensingRoot, LinuxRoot, LinuxIssuing2];
        private static readonly List<string> ProductionLicenseCAs = [LicensingSub, LicensingRoot];
        private static readonly List<string> AllowedLicenseCAs = ProductionLicenseCAs;

        /// <summary>
        /// Returns DevelopmentLicenseCAs (four PEMs) only when homeTenant exactly equals the one
        /// literal ID, compared case-sensitively. Any other value, including the default empty
        /// string and null, returns AllowedLicenseCAs (two PEMs). The shared List itself is
        /// returned, so a caller that changes it alters the result for every later call in the
        /// process.
        /// </summary>
        public static List<string> GetAllowedLicenseCAs(string homeTenant = "")
        {
            if (homeTenant == "1c3c6cea-fcbd-4681-85e1-74fb74b6863e")
            {
                return DevelopmentLicenseCAs;
            }

            return AllowedLicenseCAs;
        }
    }
}
