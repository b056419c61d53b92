/*
 * Maps each DNS provider type to a label for display.
 */
namespace SSHManWeb.Shared.Models
{
	public static class DnsProviderTypeExtensions
	{
		public static string ToDisplayString(this DnsProviderType dnsType)
		{
			// Any value other than the three listed throws ArgumentOutOfRangeException.
			return dnsType switch
			{
				DnsProviderType.Azure => "Azure DNS",
				DnsProviderType.Cloudflare => "Cloudflare",
				DnsProviderType.Manual => "Manual",
				_ => throw new ArgumentOutOfRangeException(nameof(dnsType))
			};
		}
	}
}
