/*
 * Two attempt kinds: Connect is 0 and Reauthentication is 1.
 */
namespace SSHManWeb.Shared.Models
{
public enum WifiAttemptKind
{
    Connect,
    Reauthentication
}
}
