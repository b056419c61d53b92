/*
 * Fixed settings that MSALAuthenticationService uses to build its public client application and
 * its persisted token cache. They cover the requested scopes, the authority, the client id and
 * redirect URI, the cache file and folder names, and the keychain and keyring entries that the
 * cache helper writes on macOS and Linux.
 */
namespace LocalClientSharedServices.Models
{
    public class AuthCacheConfig
    {
        public static readonly string[] AppScopes =
            { "YOUR_API_APP_ID/API.Access", "offline_access" };

        public const string Authority = "https://login.microsoftonline.com/common";
        public const string ClientId = "YOUR_CLIENT_ID";
        public const string RedirectURI = "http://localhost:6969";
        public const string RedirectURIMAC = "ezscauth://callback";

        public const string CacheFileName = "ezcms_msal_cache.dat";
        /// <summary>
        /// Passed to FileService.CreateFilePath, which places it under AppData on Windows and under
        /// Library on macOS.
        /// </summary>
        public const string CacheFolderName = "ezcms";
        public const string CacheDir = "ezcms_msal_cache";
        public const string KeyChainServiceName = "msal_service";
        public const string KeyChainAccountName = "msal_account";

        public const string LinuxKeyRingSchema = "io.ezcms.tokencache";
        public const string LinuxKeyRingCollection = "default";
        public const string LinuxKeyRingLabel = "MSAL token cache for EZCMS apps.";
        /// <summary>
        /// Attribute pairs attached to the Linux keyring entry along with its schema, collection
        /// and label.
        /// </summary>
        public static readonly KeyValuePair<string, string> LinuxKeyRingAttr1 = new("Version", "1");
        public static readonly KeyValuePair<string, string> LinuxKeyRingAttr2 = new("ProductGroup", "MyApps");
    }
}
