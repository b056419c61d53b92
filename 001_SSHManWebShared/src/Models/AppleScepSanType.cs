/*
 * Four subject-alternative-name kinds, numbered 0 to 3 in declaration order.
 */
namespace SSHManWeb.Shared.Models
{
public enum AppleScepSanType
{
    DnsName,
    Rfc822Name,
    UniformResourceIdentifier,
    NtPrincipalName,
}
}
