/*
 * Five authentication kinds; None comes last, so its value is 4, not 0.
 */
namespace SSHManWeb.Shared.Models
{
public enum IdentityAuthenticationType
{
    MFA,
    ID,
    AdminBootstrap,
    RequesterPin,
    None
}
}
