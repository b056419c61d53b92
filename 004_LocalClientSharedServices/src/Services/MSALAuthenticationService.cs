/*
 * Signs a user in through MSAL and signs them out, both over a token cache persisted to disk. Each
 * call builds a new public client application and attaches the persisted cache through
 * CreateCacheHelperAsync, so accounts and refresh tokens carry over between calls and processes.
 * If the cache cannot be created, the client falls back to its in-memory cache alone.
 * GetTokenAsync tries the first cached account silently and falls back to the interactive browser
 * flow unless silentOnly is set.
 */
using LocalClientSharedServices.Models;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensions.Msal;

namespace LocalClientSharedServices.Services
{
    public class MSALAuthenticationService : IAuthenticationService
    {
        public async Task<TokenResponse?> GetTokenAsync(string[] scopes, bool silentOnly)
        {
            IPublicClientApplication app = PublicClientApplicationBuilder.Create(AuthCacheConfig.ClientId)
                            .WithAuthority(AuthCacheConfig.Authority, true)
                            .WithRedirectUri(AuthCacheConfig.RedirectURI)
                            .Build();

            var helper = await CreateCacheHelperAsync().ConfigureAwait(false);
            // With a null helper the new app's cache starts empty, so no account is found and a
            // silentOnly call returns null.
            helper?.RegisterCache(app.UserTokenCache);

            var accounts = (await app.GetAccountsAsync()).ToList();
            AuthenticationResult? result = null;
            if (accounts.Any())
            {
                var firstAccount = accounts.FirstOrDefault();
                if (firstAccount != null)
                {
                    try
                    {
                        // Uses only the first cached account. With several signed-in accounts, the
                        // others are not tried.
                        result = await app.AcquireTokenSilent(scopes, firstAccount).ExecuteAsync();
                    }
                    catch (MsalUiRequiredException)
                    {
                        // Only MsalUiRequiredException is caught. Other MSAL or network errors,
                        // including those from the interactive flow, reach the caller.
                        if (!silentOnly)
                        {
                            result = await app.AcquireTokenInteractive(scopes)
                                .WithSystemWebViewOptions(CreateSystemWebViewOptions()).ExecuteAsync();
                        }
                    }
                }
                else
                {
                    if (!silentOnly)
                    {
                        result = await app.AcquireTokenInteractive(scopes)
                            .WithSystemWebViewOptions(CreateSystemWebViewOptions()).ExecuteAsync();
                    }
                }
            }
            else
            {
                if (!silentOnly)
                {
                    result = await app.AcquireTokenInteractive(scopes)
                        .WithSystemWebViewOptions(CreateSystemWebViewOptions()).ExecuteAsync();
                }
            }

            // Null means no token: silentOnly was set and no cached account could be used
            // silently.
            return result == null ? null : new TokenResponse(result);
        }

        public async Task<string> Logout()
        {
            IPublicClientApplication app = PublicClientApplicationBuilder.Create(AuthCacheConfig.ClientId)
                    .WithAuthority(AuthCacheConfig.Authority, true)
                    .WithRedirectUri(AuthCacheConfig.RedirectURI)
                    .Build();

            var helper = await CreateCacheHelperAsync().ConfigureAwait(false);
            helper?.RegisterCache(app.UserTokenCache);

            // Removing each account deletes its entries from the registered cache, so later silent
            // calls fail until the user signs in interactively again.
            var accounts = await app.GetAccountsAsync();
            foreach (var account in accounts)
            {
                await app.RemoveAsync(account).ConfigureAwait(false);
            }

            return "Successfully logged out";
        }

        private static async Task<MsalCacheHelper?> CreateCacheHelperAsync()
        {
            // An empty file name makes CreateFilePath return only the folder: %APPDATA%\ezcms on
            // Windows, ~/Library/ezcms/ on macOS, and the current working directory on Linux.
            string tokenCashPath = FileService.CreateFilePath("", AuthCacheConfig.CacheFolderName);
            // Storage creation properties for the cache file, there are more platform specific options available, see
            // https://aka.ms/msal-net-cross-platform-token-cache for details.
            try
            {
                var storageProperties =
                    new StorageCreationPropertiesBuilder(AuthCacheConfig.CacheFileName, tokenCashPath).
                    WithLinuxKeyring(AuthCacheConfig.LinuxKeyRingSchema,
                        AuthCacheConfig.LinuxKeyRingCollection,
                        AuthCacheConfig.LinuxKeyRingLabel, AuthCacheConfig.LinuxKeyRingAttr1,
                        AuthCacheConfig.LinuxKeyRingAttr2)
                    .WithMacKeyChain(AuthCacheConfig.KeyChainServiceName,
                        AuthCacheConfig.KeyChainAccountName)
                    .Build();

                var helper = await MsalCacheHelper.CreateAsync(storageProperties).ConfigureAwait(false);

                // Throws when the secure store cannot be written and read back, for example with
                // no keyring on Linux. The catch below then leaves the app without a persisted
                // cache.
                helper.VerifyPersistence();
                return helper;
            }
            catch (Exception e)
            {
                // Writes to the console instead of a logger. It returns null so that callers carry
                // on with the in-memory cache.
                Console.WriteLine("MSAL exception: " + e);
                return null;
            }
        }

        private static SystemWebViewOptions CreateSystemWebViewOptions()
        {
            return new SystemWebViewOptions()
            {
                HtmlMessageSuccess = AuthenticationHtmlMessages.SuccessMessage,
                HtmlMessageError = AuthenticationHtmlMessages.ErrorMessage
            };
        }
    }
}
