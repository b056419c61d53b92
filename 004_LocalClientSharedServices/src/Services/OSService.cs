/*
 * Classifies the OS by substrings of RuntimeInformation.OSDescription. Any description naming
 * neither Windows nor Linux yields "M".
 */
using System.Runtime.InteropServices;

namespace LocalClientSharedServices.Services
{
    public static class OSService
    {
        public static string getOSName()
        {
            string OS = RuntimeInformation.OSDescription;

            if (OS.Contains("Windows")) { return "W"; }
            else if (OS.Contains("Linux")) { return "L"; }
            return "M";
        }
    }
}
