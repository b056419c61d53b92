using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model of a Client App (most likely Cyretro SSH Connect App)
    /// </summary>
    public class DBClientApp
    {
        /// <summary>
        /// Create Default Object
        /// </summary>
        public DBClientApp()
        {
            
        }

        /// <summary>
        /// Create object for the given user, device and operating system
        /// </summary>
        public DBClientApp(string tenantID, string objectID, string deviceID, string operatingSystem)
        {
            // ClientAppName, LastCheckedIn and the notification fields keep their defaults;
            // LastCheckedIn uses local time with its offset, not UTC.
            TenantID = tenantID;
            ObjectID = objectID;
            DeviceID = deviceID;
            OperatingSystem = operatingSystem;
        }

        /// <summary>
        /// Tenant ID of the user
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        /// <summary>
        /// Object ID of the user
        /// </summary>
        [JsonPropertyName("ObjectID")]
        public string ObjectID { get; set; }

        /// <summary>
        /// Device ID provisioned by the app
        /// Will either be local Mac Device ID / Local Device Guid / Random UID provisoned by the app
        /// </summary>
        [JsonPropertyName("DeviceID")]
        public string DeviceID { get; set; }

        /// <summary>
        /// Name of the client app = CyretroConnect - generally does not need to be set
        /// </summary>
        [JsonPropertyName("ClientAppName")]
        public string ClientAppName { get; set; } = "Cyretro Connect";

        /// <summary>
        /// OperatingSystem
        /// </summary>
        [JsonPropertyName("OperatingSystem")]
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Whether the client is enrolled in push notifications
        /// </summary>
        [JsonPropertyName("IsEnrolledInPushNotifications")]
        public bool IsEnrolledInPushNotifications { get; set; }

        /// <summary>
        /// Device ID used to send push notifications to the client
        /// </summary>
        [JsonPropertyName("NotificationDeviceID")]
        public string NotificationDeviceID { get; set; } = string.Empty;

        /// <summary>
        /// Indicates what new wifi profile the client has been notified about
        /// </summary>
        [JsonPropertyName("NewWifiProfilesNotified")]
        public string NewWifiProfilesNotified { get; set; } = string.Empty;

        /// <summary>
        /// When the last communication with the client app happened
        /// </summary>
        [JsonPropertyName("LastCheckedIn")]
        public DateTimeOffset LastCheckedIn { get; set; } = DateTimeOffset.Now;

    }



    /// <summary>
    /// ModelAction of a Client App (most likely Cyretro SSH Connect App)
    /// </summary>
    public class DBClientAppAction
    {
        /// <summary>
        /// Create Default Object
        /// </summary>
        public DBClientAppAction()
        {

        }

        /// <summary>
        /// Create object for the given user and device
        /// </summary>
        public DBClientAppAction(string tenantID, string objectID, string deviceID)
        {
            // Action, ProfileID, ClientCertificatePem and AppVersion are left null here, unlike in
            // the constructor that reads an action model.
            TenantID = tenantID;
            ObjectID = objectID;
            DeviceID = deviceID;
        }

        /// <summary>
        /// Create a DBClientAppAction from a CyretroConnectActionModel
        /// </summary>
        public DBClientAppAction(string tenantID, string objectID, CyretroConnectActionModel actionModel)
        {
            // Null text fields from the client become empty strings so stored rows hold no nulls
            // there. Action and DeviceID are copied as they are.
            TenantID = tenantID;
            ObjectID = objectID;
            DeviceID = actionModel.DeviceID;
            Action = actionModel.Action;
            Success = actionModel.Success;
            // An empty Error does not mean success on its own; check Success.
            Error = actionModel.Error ?? string.Empty;
            ProfileID = actionModel.ProfileID ?? string.Empty;
            ProfileVersion = actionModel.ProfileVersion;
            ClientCertificatePem = actionModel.ClientCertificatePem ?? string.Empty;
            InstalledInLocalStore = actionModel.InstalledInLocalStore;
            AppVersion = actionModel.AppVersion ?? string.Empty;
        }

        /// <summary>
        /// Tenant ID of the user
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        /// <summary>
        /// Object ID of the user
        /// </summary>
        [JsonPropertyName("ObjectID")]
        public string ObjectID { get; set; }

        /// <summary>
        /// Device ID provisioned by the app
        /// Will either be local Mac Device ID / Local Device Guid / Random UID provisoned by the app
        /// </summary>
        [JsonPropertyName("DeviceID")]
        public string DeviceID { get; set; }

        /// <summary>
        /// When the action was taken
        /// </summary>
        [JsonPropertyName("DateActionTaken")]
        public DateTimeOffset DateActionTaken { get; set; } = DateTimeOffset.Now;

        /// <summary>
        /// The action type (be getWifiCerts, reportWifiInstalled, etc.)
        /// </summary>
        [JsonPropertyName("Action")]
        public string Action { get; set; }

        /// <summary>
        /// Whether the action was successful
        /// </summary>
        [JsonPropertyName("Success")]
        public bool Success { get; set; }

        /// <summary>
        /// Error message if the action failed
        /// </summary>
        [JsonPropertyName("Error")]
        public string Error { get; set; } = string.Empty;

        /// <summary>
        /// Profile ID of the Wi-Fi profile
        /// </summary>
        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; }

        /// <summary>
        /// Version of the Wi-Fi profile
        /// </summary>
        [JsonPropertyName("ProfileVersion")]
        public int ProfileVersion { get; set; }

        /// <summary>
        /// Client certificate PEM (if action is reportWifiInstalled)
        /// </summary>
        [JsonPropertyName("ClientCertificatePem")]
        public string ClientCertificatePem { get; set; }

        /// <summary>
        /// Whether the Wi-Fi profile was actually installed in the system (SSID configured)
        /// Reported by the app after attempting to configure the Wi-Fi network
        /// </summary>
        [JsonPropertyName("InstalledInLocalStore")]
        public bool InstalledInLocalStore { get; set; }

        /// <summary>
        /// App version of the client
        /// </summary>
        [JsonPropertyName("AppVersion")]
        public string AppVersion { get; set; }
    }

    /// <summary>
    /// Model for an association to a given Client App (most likely Cyretro SSH Connect App) + installed PSKWifiProfile
    /// </summary>
    public class DBClientAppWifiProfile
    {
        /// <summary>
        /// Create Default Object
        /// </summary>
        public DBClientAppWifiProfile()
        {

        }

        /// <summary>
        /// Create object for the given user and device
        /// </summary>
        public DBClientAppWifiProfile(string tenantID, string objectID, string deviceID)
        {
            TenantID = tenantID;
            ObjectID = objectID;
            DeviceID = deviceID;
        }

        /// <summary>
        /// Create a DBClientAppWifiProfile from a CyretroConnectActionModel
        /// </summary>
        public DBClientAppWifiProfile(string tenantID, string objectID, CyretroConnectActionModel actionModel)
        {
            // Unlike DBClientAppAction, ProfileID and ClientCertificatePem are not defaulted here,
            // so they can be null.
            TenantID = tenantID;
            ObjectID = objectID;
            DeviceID = actionModel.DeviceID;
            ProfileID = actionModel.ProfileID;
            // The reported profile version is stored as the installed version; DateInstalled is
            // set to the time this object is created, not the time the device reported.
            ProfileVersionInstalled = actionModel.ProfileVersion;
            ClientCertificatePem = actionModel.ClientCertificatePem;
            InstalledInLocalStore = actionModel.InstalledInLocalStore;
        }

        /// <summary>
        /// Tenant ID of the user
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        /// <summary>
        /// Object ID of the user
        /// </summary>
        [JsonPropertyName("ObjectID")]
        public string ObjectID { get; set; }

        /// <summary>
        /// Device ID provisioned by the app
        /// Will either be local Mac Device ID / Local Device Guid / Random UID provisoned by the app
        /// </summary>
        [JsonPropertyName("DeviceID")]
        public string DeviceID { get; set; }

        /// <summary>
        /// Profile ID of the Wi-Fi profile
        /// </summary>
        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; }

        /// <summary>
        /// Version of the Wi-Fi profile that was installed
        /// </summary>
        [JsonPropertyName("ProfileVersionInstalled")]
        public int ProfileVersionInstalled { get; set; }

        /// <summary>
        /// When the profile was installed
        /// </summary>
        [JsonPropertyName("DateInstalled")]
        public DateTimeOffset DateInstalled { get; set; } = DateTimeOffset.Now;

        /// <summary>
        /// Client certificate PEM
        /// </summary>
        [JsonPropertyName("ClientCertificatePem")]
        public string ClientCertificatePem { get; set; }

        /// <summary>
        /// Whether the profile was actually installed in the system (SSID configured)
        /// </summary>
        [JsonPropertyName("InstalledInLocalStore")]
        public bool InstalledInLocalStore { get; set; }
    }
}
