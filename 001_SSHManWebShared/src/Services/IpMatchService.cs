using System.Net;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Provides shared IP address and CIDR range matching logic.
/// </summary>
public static class IpMatchService
{
    /// <summary>
    /// Checks whether a requester IP is inside a normalized CIDR range.
    /// </summary>
    /// <param name="requesterIp">The requester IP address.</param>
    /// <param name="ipList">The IP addresses and CIDR ranges to check.</param>
    /// <returns>Whether the requester IP falls inside at least one range.</returns>
    public static bool IsIpInList(string requesterIp, IReadOnlyCollection<string> ipList)
    {
        if (string.IsNullOrWhiteSpace(requesterIp) || ipList is null || ipList.Count == 0)
        {
            return false;
        }

        if (!IPAddress.TryParse(requesterIp.Trim(), out IPAddress? requesterAddress))
        {
            return false;
        }

        requesterAddress = Normalize(requesterAddress);

        foreach (string ipEntry in ipList)
        {
            // Blank entries are skipped; malformed entries just fail to match instead of throwing.
            if (string.IsNullOrWhiteSpace(ipEntry))
            {
                continue;
            }

            if (IsMatch(requesterAddress, ipEntry.Trim()))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Normalizes IPv6 values that are IPv4-mapped.
    /// </summary>
    /// <param name="address">The IP address to normalize.</param>
    /// <returns>The normalized IP address.</returns>
    public static IPAddress Normalize(IPAddress address)
    {
        ArgumentNullException.ThrowIfNull(address);

        if (address.IsIPv4MappedToIPv6)
        {
            return address.MapToIPv4();
        }

        return address;
    }

    private static bool IsMatch(IPAddress requesterAddress, string ipEntry)
    {
        string[] parts = ipEntry.Split('/', StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 1)
        {
            return IPAddress.TryParse(parts[0], out IPAddress? entryAddress)
                && requesterAddress.Equals(Normalize(entryAddress));
        }

        if (parts.Length != 2)
        {
            return false;
        }

        if (!IPAddress.TryParse(parts[0], out IPAddress? networkAddress) ||
            !int.TryParse(parts[1], out int prefixLength))
        {
            return false;
        }

        // The entry is normalised too, so mapped IPv6 ranges are compared as IPv4.
        networkAddress = Normalize(networkAddress);

        return IsInCidrRange(requesterAddress, networkAddress, prefixLength);
    }

    private static bool IsInCidrRange(
        IPAddress requesterAddress,
        IPAddress networkAddress,
        int prefixLength
    )
    {
        // Family mismatch never matches; there is no translation beyond the mapped-address
        // normalisation.
        if (requesterAddress.AddressFamily != networkAddress.AddressFamily)
        {
            return false;
        }

        byte[] requesterBytes = requesterAddress.GetAddressBytes();
        byte[] networkBytes = networkAddress.GetAddressBytes();
        int maxPrefixLength = requesterBytes.Length * 8;

        if (prefixLength < 0 || prefixLength > maxPrefixLength)
        {
            return false;
        }

        int fullBytes = prefixLength / 8;

        for (int i = 0; i < fullBytes; i++)
        {
            if (requesterBytes[i] != networkBytes[i])
            {
                return false;
            }
        }

        int remainingBits = prefixLength % 8;

        if (remainingBits == 0)
        {
            return true;
        }

        // For /20, fullBytes is 2 and remainingBits 4, so the mask is 0xF0 on the third byte.
        byte mask = (byte)(0xFF << (8 - remainingBits));
        return (requesterBytes[fullBytes] & mask) == (networkBytes[fullBytes] & mask);
    }
}
