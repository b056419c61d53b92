namespace SSHManWeb.Shared.Services;

/// <summary>
/// Formats shipping address fields for review and display.
/// </summary>
public static class SecurityTokenShippingAddressService
{
    /// <summary>
    /// Builds the reviewable shipping address from separate address fields.
    /// </summary>
    public static string FormatShippingAddress(string address, string city, string state, string zipCode, string country)
    {
        // Trimming drops the stray space when either state or zip is blank, so "WA" with no zip
        // yields "WA".
        string stateZip = (state + " " + zipCode).Trim();
        string[] addressParts = [address, city, stateZip, country];
        // Blank parts are skipped, so missing fields leave no empty ", ," gaps.
        return string.Join(", ", addressParts.Where(addressPart => !string.IsNullOrWhiteSpace(addressPart)));
    }
}
