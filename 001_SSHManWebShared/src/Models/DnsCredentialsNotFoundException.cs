/*
 * Exception whose message names the domain lacking DNS challenge credentials.
 */
namespace SSHManWeb.Shared.Models
{
	public class DnsCredentialsNotFoundException : Exception
	{
		public DnsCredentialsNotFoundException(string domain) :
			base("DNS credentials not found for domain: " + domain)
		{ }
	}
}
