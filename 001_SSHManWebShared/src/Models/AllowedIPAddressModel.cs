using System.Net;
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    public class AllowedIPAddressModel
    {
        /// <summary>
        /// Returns true if the supplied string is a member of any RFC 1918 private IPv4
        /// CIDR range.
        /// </summary>
        public static bool IsPrivateIPv4Address(string clientIPAddress)
        {
            // Delegates to IpMatchService using the RFC 1918 range list from AppConstants.
            return IpMatchService.IsIpInList(clientIPAddress, AppConstants.RFC1918PrivateAddressRanges);
        }

        [JsonPropertyName("ClientIPAddress")]
        public string ClientIPAddress { get; set; } = string.Empty;
        [JsonPropertyName("FriendlyName")]
        public string FriendlyName { get; set; } = string.Empty;
        [JsonPropertyName("SharedSecret")]
        public string SharedSecret { get; set; } = string.Empty;

        public AllowedIPAddressModel()
        {
        }

        public AllowedIPAddressModel(string clientIpAddress, string friendlyName, string sharedSecret)
        {
            ClientIPAddress = clientIpAddress;
            SharedSecret = sharedSecret;
            FriendlyName = friendlyName;
        }
        /// <summary>
        /// Pass through to the static helper so existing call sites keep working.
        /// </summary>
        public bool IsPrivateIpAddress()
        {
            return IsPrivateIPv4Address(ClientIPAddress);
        }
        /// <summary>
        /// Always returns an IPv6 representation of the stored IP. IPv4 entries are mapped
        /// via <see cref="IPAddress.MapToIPv6"/>; an IPv6 entry is returned by a fresh
        /// <see cref="IPAddress"/> built from its 16 bytes so callers can compare against
        /// any IP family without worrying about which form is stored.
        /// </summary>
        public IPAddress IPv6NormalizedClientAddress()
        {
            // IPAddress.Parse throws FormatException when ClientIPAddress is not a valid address,
            // including the default empty value.
            IPAddress ipAddress = IPAddress.Parse(ClientIPAddress);
            return new IPAddress(ipAddress.MapToIPv6().GetAddressBytes());
        }
        public string IPv6NormalizedClientAddressString()
        {
            return IPv6NormalizedClientAddress().ToString();
        }
    }
}
