/*
 * Eight SAN kinds; UPN comes last at value 7, after Unknown.
 */
namespace SSHManWeb.Shared.Models
{
public enum SANTypes
{
    OtherName,
    Rfc822Name,
    DNSName,
    DirectoryName,
    IPAddress,
    URI,
    Unknown,
    UPN,
}
}
