using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Classifies a portal only by the host of an absolute URL. Relative or unparsable input counts as
/// neither region.
/// </summary>
public static class PortalRegionHelper
{
    /// <summary>
    /// Returns true when the host of the instanceUrl starts with "eu." (the EU portal).
    /// </summary>
    public static bool IsEuropeanUnionPortal(string? instanceUrl)
    {
        if (string.IsNullOrWhiteSpace(instanceUrl)) return false;
        if (!Uri.TryCreate(instanceUrl, UriKind.Absolute, out Uri? uri)) return false;
        // Only the first host label counts; for example, "eu.host" matches but "api.eu.host" does
        // not.
        return uri.Host.StartsWith("eu.", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns true when the instanceUrl points to the government portal (a .us host).
    /// </summary>
    public static bool IsGovernmentPortal(string? instanceUrl)
    {
        if (string.IsNullOrWhiteSpace(instanceUrl)) return false;
        if (!Uri.TryCreate(instanceUrl, UriKind.Absolute, out Uri? uri)) return false;
        // Comparisons ignore case. The ".us" suffix test covers any host ending in .us, including
        // the .cyretro.us suffix above it.
        return uri.Host.Equals("gov-portal.example", StringComparison.OrdinalIgnoreCase)
            || uri.Host.EndsWith(".gov-portal.example", StringComparison.OrdinalIgnoreCase)
            || uri.Host.EndsWith(".cyretro.us", StringComparison.OrdinalIgnoreCase)
            || uri.Host.EndsWith(".us", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the EZCA locations list appropriate for the given portal instanceUrl.
    /// </summary>
    public static List<string> GetEZCALocations(string? instanceUrl) =>
        IsGovernmentPortal(instanceUrl)
            ? RadiusConstants.GovernmentEZCALocations
            : RadiusConstants.EZCALocations;

    /// <summary>
    /// Returns the default EZCA location for the given portal instanceUrl.
    /// </summary>
    public static string GetDefaultEZCALocation(string? instanceUrl) =>
        IsGovernmentPortal(instanceUrl)
            ? "https://gov-certs.example/"
            : "https://certs.example/";
}
