namespace SSHManWeb.Shared.Services;

/// <summary>
/// Builds literal OData filter fragments for Microsoft Graph.
/// </summary>
public static class GraphFilterService
{
    /// <summary>
    /// Builds a Graph filter clause that matches a display name literally.
    /// </summary>
    /// <param name="displayName">The display name to match.</param>
    /// <returns>A filter clause safe for Graph string literals.</returns>
    public static string GetDisplayNameEqualsFilter(string displayName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(displayName);

        // OData escapes a single quote by doubling it, so "O'Neil" becomes 'O''Neil'.
        var safeDisplayName = displayName.Replace("'", "''");
        return $"displayName eq '{safeDisplayName}'";
    }
}
