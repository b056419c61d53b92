/*
 * Five profile sources; Unknown is 0, the default for unset values.
 */
namespace SSHManWeb.Shared.Models
{
public enum WifiProfileSource
{
    Unknown,
    CyretroConnect,
    GroupPolicy,
    Intune,
    OtherMdm
}
}
