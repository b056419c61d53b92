/*
 * Five attempt outcomes; Incomplete is 0, the default for unset values.
 */
namespace SSHManWeb.Shared.Models
{
public enum WifiAttemptOutcome
{
    Incomplete,
    Connected,
    Authenticated,
    Failed,
    Disconnected
}
}
