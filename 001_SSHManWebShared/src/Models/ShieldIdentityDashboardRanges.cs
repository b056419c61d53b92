/*
 * Builds the identity dashboard ranges from every network range, followed by the one-year key.
 */
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models;

public static class ShieldIdentityDashboardRanges
{
    public const string OneYear = "1y";
    public static readonly List<string> All = [
        ..NetworkDashboardRanges.All,
        OneYear
    ];
}
