/*
 * Eight product tags; Unknown is 0, so an unset value reads as Unknown.
 */
namespace SSHManWeb.Shared.Models
{
public enum SupportProduct
{
    Unknown,
    EZCA,
    EZRADIUS,
    EZSSH,
    EZMONITOR,
    SHIELD,
    EZCMS,
    DEPLOYMENT_CENTRAL,
}
}
