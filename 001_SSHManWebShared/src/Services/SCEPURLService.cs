namespace SSHManWeb.Shared.Services;

/// <summary>
/// Builds the SCEP and ACME enrollment URLs for a certificate authority.
/// </summary>
public static class SCEPURLService
{
    /// <summary>
    /// Builds the Intune SCEP URL, or an empty string when a segment is missing.
    /// </summary>
    public static string GetIntuneURL(string baseURL, string tenantID, string caID, string caLocation)
        => BuildSCEPURL(
            "Intune/V2",
            baseURL, tenantID, caID, caLocation);

    /// <summary>
    /// Builds the static-challenge SCEP URL, or an empty string when a segment is missing.
    /// </summary>
    public static string GetStaticURL(string baseURL, string tenantID, string caID, string caLocation)
        => BuildSCEPURL(
            "PKCS7/Static",
            baseURL, tenantID, caID, caLocation);

    /// <summary>
    /// Builds the SCEP URL for dynamic-challenge requests, or an empty string when a segment is
    /// missing.
    /// </summary>
    public static string GetDynamicRequestURL(string baseURL, string tenantID, string caID, string caLocation)
        => BuildSCEPURL(
            "PKCS7/Challenge",
            baseURL, tenantID, caID, caLocation);

    /// <summary>
    /// Builds the URL where a dynamic SCEP challenge is requested, or an empty string when a segment is missing.
    /// </summary>
    public static string GetDynamicChallengeURL(string baseURL, string tenantID, string caID, string caLocation)
    {
        if (!HasAllSegments(baseURL, tenantID, caID, caLocation))
        {
            return string.Empty;
        }

        return $"{baseURL.TrimEnd('/')}/api/SCEP/Challenge/{tenantID}/{caID}/{caLocation}/certsrv/mscep_admin";
    }

    /// <summary>
    /// Builds the ACME directory URL, or an empty string when a segment is missing.
    /// </summary>
    public static string GetACMEDirectoryURL(string baseURL, string tenantID, string caID, string caLocation)
    {
        if (!HasAllSegments(baseURL, tenantID, caID, caLocation))
        {
            return string.Empty;
        }

        return $"{baseURL.TrimEnd('/')}/api/ACME/{tenantID}/{caID}/{caLocation}/directory";
    }

    /// <summary>
    /// Every SCEP route shares the same shape; only the prefix differs, e.g. "Intune/V2" gives
    /// "{base}/api/SCEP/Intune/V2/{tenant}/{ca}/{location}/cgi-bin".
    /// </summary>
    private static string BuildSCEPURL(string scepRoutePrefix, string baseURL, string tenantID, string caID, string caLocation)
    {
        if (!HasAllSegments(baseURL, tenantID, caID, caLocation))
        {
            return string.Empty;
        }

        return $"{baseURL.TrimEnd('/')}/api/SCEP/{scepRoutePrefix}/{tenantID}/{caID}/{caLocation}/cgi-bin";
    }

    /// <summary>
    /// Null, empty and whitespace-only segments all count as missing, so callers get an empty
    /// string rather than a URL with a blank path segment.
    /// </summary>
    private static bool HasAllSegments(string baseURL, string tenantID, string caID, string caLocation)
        => !string.IsNullOrWhiteSpace(baseURL)
            && !string.IsNullOrWhiteSpace(tenantID)
            && !string.IsNullOrWhiteSpace(caID)
            && !string.IsNullOrWhiteSpace(caLocation);
}
