/*
 * Five sign-in modes; Unknown is 0, the default for unset values.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
public enum WifiProfileSignInMode
{
    Unknown,
    User,
    Machine,
    MachineOrUser,
    Guest
}
}
