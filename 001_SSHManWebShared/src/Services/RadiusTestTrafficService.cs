using System.Net;
using System.Net.Sockets;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Recognizes the Cisco Meraki RADIUS test probes by their NAS address.
/// </summary>
public static class RadiusTestTrafficService
{
    /// <summary>
    /// First octet of the Cisco Meraki test addresses (<c>6.0.0.0/8</c>).
    /// </summary>
    private const int MerakiTestFirstOctet = 6;

    /// <summary>
    /// The Meraki test range in CIDR notation.
    /// </summary>
    public const string MerakiTestNasIpCidr = "6.0.0.0/8";

    /// <summary>
    /// Whether an address is one of Meraki's RADIUS test addresses rather than a customer's NAS.
    /// </summary>
    /// <remarks>
    /// Exact dotted decimal only, so an address is never half read out of a longer string. A
    /// value that is not an IPv4 address yields false.
    /// </remarks>
    public static bool IsMerakiTestProbe(string? nasIpAddress)
    {
        // Null, empty and whitespace input all return false before parsing.
        if (string.IsNullOrWhiteSpace(nasIpAddress))
        {
            return false;
        }

        // Surrounding whitespace is tolerated, but the dot-count rule still applies to what
        // remains.
        string normalized = nasIpAddress.Trim();

        // Anything but four octets. IPAddress.TryParse also swallows IPv4-mapped IPv6 and hex
        // and "192.168.1" shorthand, and none of those is a NAS address this check should see.
        if (normalized.Count(character => character == '.') != 3)
        {
            return false;
        }

        // With exactly three dots, IPv6 text cannot reach here as dotted IPv4. The family check
        // below still guards the byte read.
        if (!IPAddress.TryParse(normalized, out IPAddress? parsed))
        {
            return false;
        }

        return parsed.AddressFamily == AddressFamily.InterNetwork &&
               parsed.GetAddressBytes()[0] == MerakiTestFirstOctet;
    }

}
