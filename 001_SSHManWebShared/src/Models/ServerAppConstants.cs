/*
 * Shared constants: a day count of 5, a "user" string, two key prefixes and a display name.
 */
namespace SSHManWeb.Shared.Models
{
    public static class ServerAppConstants
    {
        public const int DAYTILCANCELED = 5;
        public const string User = "user";
        public const string GHTOKENPREFIX = "GHToken-";
        public const string SIEMKEYPREFIX = "SIEMKey-";
        public const string AUTOLIFECYCLE = "Automatic Lifecycle Manager";
    }
}
