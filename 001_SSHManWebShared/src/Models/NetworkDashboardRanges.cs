namespace SSHManWeb.Shared.Models;

/// <summary>
/// Selectable time range options for the MSP Network Dashboard Range select.
/// </summary>
public static class NetworkDashboardRanges {
    public const string OneHour = "1h";
    public const string TwentyFourHours = "24h";
    public const string SevenDays = "7d";
    public const string ThirtyDays = "30d";

    /// <summary>
    /// Listed shortest to longest, which is the order a select would show them.
    /// </summary>
    public static readonly List<string> All = new() {
        OneHour, TwentyFourHours, SevenDays, ThirtyDays
    };
}
