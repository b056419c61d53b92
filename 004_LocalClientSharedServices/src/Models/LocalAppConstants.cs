/*
 * Single-letter codes returned by OSService.getOSName for each platform.
 */
namespace LocalClientSharedServices.Models
{
    public class LocalAppConstants
    {
        public const string WINDOWS = "W";
        public const string LINUX = "L";
        public const string MAC = "M";
    }
}
