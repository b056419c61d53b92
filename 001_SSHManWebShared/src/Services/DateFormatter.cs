using System;
using System.Globalization;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Formats dates shown to users from UTC timestamps.
/// </summary>
/// <remarks>
/// Dates are displayed as <c>MM/dd/yyyy</c> when the current culture's region is the United States
/// and as <c>dd/MM/yyyy</c> otherwise, with a 24-hour time. Invariant formatting preserves the
/// separators while making the UI independent of the host process culture.
/// </remarks>
public static class DateFormatter
{
    /// <summary>
    /// The slashes are quoted literals, so the invariant culture writes '/' rather than a culture
    /// date separator.
    /// </summary>
    private const string UnitedStatesDatePattern = @"MM'/'dd'/'yyyy";
    private const string DayFirstDatePattern = @"dd'/'MM'/'yyyy";
    private const string TimePattern = "HH:mm:ss";
    private const string UnitedStatesRegionCode = "US";

    /// <summary>
    /// Gets the culture-specific date pattern currently in use.
    /// </summary>
    public static string DatePattern =>
        IsUnitedStatesCulture() ? UnitedStatesDatePattern : DayFirstDatePattern;

    /// <summary>
    /// Gets the culture-specific date-and-time pattern currently in use.
    /// </summary>
    public static string DateTimePattern => $"{DatePattern} {TimePattern}";

    /// <summary>
    /// Gets the culture-specific date order hint currently in use.
    /// </summary>
    public static string DatePatternHint => DatePattern.Replace("'", string.Empty).ToUpperInvariant();

    /// <summary>
    /// Formats a date and time in the user's local zone.
    /// </summary>
    /// <param name="value">The UTC date and time.</param>
    /// <returns>The date and time without a zone designator.</returns>
    public static string FormatDateTime(DateTimeOffset value)
    {
        // ToLocalTime uses the server process time zone, not the browser's.
        return value.ToLocalTime().ToString(DateTimePattern, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Formats a date and time in UTC.
    /// </summary>
    /// <param name="value">The UTC date and time.</param>
    /// <returns>The date and time without a zone designator.</returns>
    public static string FormatUtcDateTime(DateTimeOffset value)
    {
        return value.ToUniversalTime().ToString(DateTimePattern, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Formats a date and time in UTC with a <c>UTC</c> designator.
    /// </summary>
    /// <param name="value">The UTC date and time.</param>
    /// <returns>The date, time and explicit UTC designator.</returns>
    public static string FormatLabelledUtcDateTime(DateTimeOffset value)
    {
        return $"{FormatUtcDateTime(value)} UTC";
    }

    /// <summary>
    /// Treats an unmarked database timestamp as UTC.
    /// </summary>
    /// <param name="unmarkedUtcDate">The unmarked UTC date and time.</param>
    /// <returns>The corresponding UTC instant.</returns>
    public static DateTimeOffset AsUtc(DateTime unmarkedUtcDate)
    {
        // SpecifyKind changes only the label, not the ticks; a Local value is relabelled as UTC
        // without conversion.
        return new DateTimeOffset(DateTime.SpecifyKind(unmarkedUtcDate, DateTimeKind.Utc));
    }

    private static bool IsUnitedStatesCulture()
    {
        var currentCulture = CultureInfo.CurrentCulture;
        // A neutral culture such as "en" has no region, and the invariant culture has an empty
        // name; both use day-first order.
        if (currentCulture.IsNeutralCulture || string.IsNullOrWhiteSpace(currentCulture.Name))
        {
            return false;
        }

        try
        {
            // RegionInfo throws ArgumentException for a culture name it cannot map to a region,
            // handled below.
            return new RegionInfo(currentCulture.Name).TwoLetterISORegionName.Equals(
                UnitedStatesRegionCode,
                StringComparison.OrdinalIgnoreCase);
        }
        catch (ArgumentException)
        {
            return false;
        }
    }
}
