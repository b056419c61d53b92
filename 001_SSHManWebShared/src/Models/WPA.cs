/*
 * Two WPA generations: WPA2 is 0 and WPA3 is 1.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
public enum WPA
{
    WPA2,
    WPA3
}
}
