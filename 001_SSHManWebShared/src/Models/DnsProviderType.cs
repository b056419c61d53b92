/*
 * Three DNS provider choices, with Manual last at value 2.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
public enum DnsProviderType
{
    Azure,
    Cloudflare,
    Manual
}
}
