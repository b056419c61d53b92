using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Provides common format-checking and validation methods for strings and common data types.
/// </summary>
public static class FormatCheckerService
{
	/// <summary>
	/// Length of the "D" form, 32 hex digits plus 4 hyphens, checked before parsing so braced or
	/// parenthesised forms fail fast.
	/// </summary>
	private const int CanonicalGuidLength = 36;

    /// <summary>
    /// Accepts a first arc of 0 to 2 and at least one further arc; the second-arc bound for roots 0
    /// and 1 is checked after the match in IsOid.
    /// </summary>
    private static readonly Regex OidPattern = new(
        "^[0-2](\\.[0-9]+)+$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(5)
    );

    /// <summary>
    /// Requires revision and authority to be single digits and at least one sub-authority, so
    /// "S-1-5" alone does not match.
    /// </summary>
    private static readonly Regex SidPattern = new(
        "^S-\\d-\\d(-\\d+)+$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(5)
    );

    /// <summary>
    /// Anchored with \A and \z rather than ^ and $ so a trailing newline cannot slip past the
    /// 128-character limit.
    /// </summary>
    private static readonly Regex IoTHubDeviceIDPattern = new(
        @"\A[A-Za-z0-9\-.%_*?!(),:=@$']{1,128}\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(5)
    );

    /// <summary>
    /// Anchored with \A and \z so a value ending in a newline is rejected; at most 64 characters.
    /// </summary>
    private static readonly Regex SimpleUserPrincipalNameAliasPattern = new(
        @"\A[A-Za-z0-9._-]{1,64}\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(5)
    );

    private static readonly Regex Sha1ThumbprintPattern = new(
        @"\A[0-9A-Fa-f]{40}\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(5)
    );

    /// <summary>
    /// Uses \z, but ^ can still match after a leading newline only in multiline mode, which is not
    /// set, so the message must start with "Error [E".
    /// </summary>
    private static readonly Regex ProductUserErrorPattern = new(
        @"^Error \[E\d+\]: [^\r\n]{1,300}\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant
    );

    /// <summary>
    /// Only the first bracketed code is captured; "[E12] ... [E99]" yields "E12".
    /// </summary>
    private static readonly Regex ErrorCodePattern = new(
        @"\[(E\d+)\]",
        RegexOptions.Compiled | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(1)
    );

    /// <summary>
    /// Validates whether a string is a well-formed SHA-1 certificate thumbprint.
    /// </summary>
    /// <param name="value">The thumbprint to validate.</param>
    /// <returns><c>true</c> when the value contains exactly 40 hexadecimal characters.</returns>
    public static bool IsSha1Thumbprint(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        return Sha1ThumbprintPattern.IsMatch(value);
    }

    /// <summary>
    /// Extracts a DBShield error code (for example <c>E100</c>) from an error message or response body.
    /// </summary>
    /// <param name="message">The message or response body to inspect.</param>
    /// <returns>The extracted error code, or <c>null</c> when no error code is present.</returns>
    public static string GetErrorCode(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return null;
        }

        // Match finds the first occurrence anywhere in the text, so a code inside surrounding body
        // text is still found.
        var match = ErrorCodePattern.Match(message);
        return match.Success ? match.Groups[1].Value : null;
    }

    /// <summary>
    /// Checks if the passed string is a globally unique identifier (GUID).
    /// </summary>
    /// <param name="value">The string to check.</param>
    /// <returns>Whether the passed string is a globally unique identifier (GUID).</returns>
    public static bool IsGuid(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // Guid.TryParse accepts all standard formats, including braces and surrounding whitespace.
        return Guid.TryParse(value, out _);
    }

	/// <summary>
	/// Checks if the passed string is a canonical lowercase GUID.
	/// </summary>
	/// <param name="value">The string to check.</param>
	/// <returns>Whether the passed string is a canonical lowercase GUID.</returns>
	public static bool IsCanonicalGuid(string value)
	{
		// Round-tripping through ToString("D") rejects uppercase hex, since formatting always
		// emits lowercase; "A0..." parses but does not compare equal.
		return value?.Length == CanonicalGuidLength &&
			Guid.TryParseExact(value, "D", out var guid) &&
			guid.ToString("D") == value;
	}

	/// <summary>
	/// Checks if the passed string is a globally unique identifier (GUID) without whitespace.
	/// </summary>
	/// <param name="value">The string to check.</param>
	/// <returns>Whether the passed string is a GUID without whitespace.</returns>
	public static bool IsGuidWithoutWhitespace(string value)
	{
		// IsGuid already rejects null; the explicit check keeps the Any call below from receiving
		// null.
		if (value is null || !IsGuid(value))
		{
			return false;
		}

		// Guid.TryParse tolerates leading and trailing whitespace, so it has to be rejected
		// separately here.
		return !value.Any(char.IsWhiteSpace);
	}

	/// <summary>
	/// Checks if the passed string is a well-formed local identity username.
	/// </summary>
	/// <param name="username">The username to check.</param>
	/// <returns>Whether the passed string is a valid local identity username.</returns>
	public static bool IsWellFormedLocalUsername(string username)
	{
		if (string.IsNullOrWhiteSpace(username))
		{
			return false;
		}

		// The Trim comparison rejects leading or trailing whitespace without rejecting spaces
		// inside the name.
		return username.Length <= 128 &&
			!HasUnprintableCharacters(username) &&
			username.Trim().Length == username.Length;
	}

	/// <summary>
	/// Checks whether a stored username exactly matches a username sent during login.
	/// </summary>
	/// <param name="storedUsername">The username stored in the identity provider settings.</param>
	/// <param name="sentUsername">The username sent for the login attempt.</param>
	/// <returns>Whether the stored username exactly matches the sent username using ordinal case-insensitive comparison.</returns>
	public static bool IsSameLocalUsername(string storedUsername, string sentUsername)
	{
		ArgumentNullException.ThrowIfNull(storedUsername);
		ArgumentNullException.ThrowIfNull(sentUsername);

		// Ordinal ignore-case folds only simple case, so culture-specific equivalents such as
		// dotted and dotless i do not match.
		return string.Equals(
			storedUsername,
			sentUsername,
			StringComparison.OrdinalIgnoreCase
		);
	}

	/// <summary>
	/// Quotes and escapes a username for display in a diagnostic error message.
	/// </summary>
	/// <param name="username">The username to quote.</param>
	/// <returns>The quoted username with unprintable characters escaped as uppercase hexadecimal Unicode escapes.</returns>
	public static string QuoteLocalUsername(string username)
	{
		ArgumentNullException.ThrowIfNull(username);

		var diagnosticValue = new StringBuilder("\"");
		// Runes are enumerated so a surrogate pair is escaped as one code point instead of two
		// halves.
		foreach (var character in username.EnumerateRunes())
		{
			if (IsUnprintable(character))
			{
				if (character.IsBmp)
				{
					diagnosticValue.Append("\\u")
						.Append(character.Value.ToString("X4", CultureInfo.InvariantCulture));
				}
				else
				{
					diagnosticValue.Append("\\U")
						.Append(character.Value.ToString("X8", CultureInfo.InvariantCulture));
				}

				continue;
			}

			// Printable runes are appended as they are, including quotes and backslashes, so the
			// output is for display only and is not reversible.
			diagnosticValue.Append(character.ToString());
		}

		return diagnosticValue.Append('"').ToString();
	}

	/// <summary>
	/// Checks whether a value contains unprintable Unicode characters.
	/// </summary>
	/// <param name="value">The value to inspect.</param>
	/// <returns>Whether the value contains control characters or Unicode format, line, or paragraph separators.</returns>
	public static bool HasUnprintableCharacters(string value)
	{
		ArgumentNullException.ThrowIfNull(value);

		// Checks UTF-16 units one by one; a format character above the BMP appears as surrogates,
		// which are not in the Format category, so it is not caught here although
		// QuoteLocalUsername would escape it.
		return value.Any(IsUnprintable);
	}

	/// <summary>
	/// Checks whether a value contains control or directional-formatting Unicode characters.
	/// </summary>
	/// <param name="value">The value to inspect.</param>
	/// <returns>Whether the value contains characters that can reorder surrounding display text.</returns>
	public static bool HasControlOrDirectionalFormattingCharacters(string value)
	{
		ArgumentNullException.ThrowIfNull(value);

		return value.Any(IsControlOrDirectionalFormattingCharacter);
	}

	/// <summary>
	/// Checks whether user-supplied display text contains unsafe characters and fits
	/// within a maximum length.
	/// </summary>
	/// <param name="displayText">The display text to validate.</param>
	/// <param name="maximumLength">The maximum accepted length.</param>
	/// <returns><c>true</c> when the value is empty or both safe and within the length budget.</returns>
	public static bool IsDisplayTextWithinLength(string displayText, int maximumLength)
	{
		if (string.IsNullOrEmpty(displayText))
		{
			// Empty and null count as valid; a required field must be enforced elsewhere.
			return true;
		}

		// The length is measured in UTF-16 units, so a character above the BMP counts as two.
		return displayText.Length <= maximumLength &&
			!HasControlOrDirectionalFormattingCharacters(displayText);
	}

	/// <summary>
	/// Removes characters that can corrupt single-line display text.
	/// </summary>
	/// <param name="value">The value to sanitize.</param>
	/// <returns>The value without control and directional-formatting characters.</returns>
	public static string RemoveControlAndDirectionalCharacters(string value)
	{
		ArgumentNullException.ThrowIfNull(value);

		// Direction marks are removed here but are not rejected by
		// HasControlOrDirectionalFormattingCharacters.
		return string.Concat(value.Where(character =>
			!IsControlOrDirectionalFormattingCharacter(character) &&
			!IsDirectionMark(character)));
	}

	private static bool IsControlOrDirectionalFormattingCharacter(char character)
	{
		// These characters either make a log entry appear as multiple entries
		// or intentionally change how surrounding text is displayed.
		return char.IsControl(character) ||
			character is '\u2028' or '\u2029' or
				(>= '\u202A' and <= '\u202E') or
				(>= '\u2066' and <= '\u2069');
	}

	private static bool IsDirectionMark(char character)
	{
		// Arabic letter mark, left-to-right mark and right-to-left mark.
		return character is '\u061C' or '\u200E' or '\u200F';
	}

	private static bool IsUnprintable(char character)
	{
		return char.IsControl(character) ||
			IsUnprintableCategory(char.GetUnicodeCategory(character));
	}

	private static bool IsUnprintable(Rune character)
	{
		return Rune.IsControl(character) ||
			IsUnprintableCategory(Rune.GetUnicodeCategory(character));
	}

	/// <summary>
	/// Format includes zero-width and bidirectional controls; the separators are U+2028 and U+2029.
	/// </summary>
	private static bool IsUnprintableCategory(UnicodeCategory category)
	{
		return category is UnicodeCategory.Format
			or UnicodeCategory.LineSeparator
			or UnicodeCategory.ParagraphSeparator;
	}

    /// <summary>
    /// Checks if the passed string is a valid security identifier (SID).
    /// </summary>
    /// <param name="value">The string to check.</param>
    /// <returns>Whether the passed string is a valid security identifier (SID).</returns>
    public static bool IsSid(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // A malformed response should fail closed instead of failing the channel.
        try
        {
            return SidPattern.IsMatch(value);
        }
        catch (RegexMatchTimeoutException)
        {
            return false;
        }
    }

    /// <summary>
    /// Checks whether a string is a valid Azure IoT Hub device ID.
    /// </summary>
    /// <param name="value">The device ID to check.</param>
    /// <returns>Whether the value is valid for an Azure IoT Hub device ID.</returns>
    public static bool IsValidIoTHubDeviceID(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        try
        {
            return IoTHubDeviceIDPattern.IsMatch(value);
        }
        catch (RegexMatchTimeoutException)
        {
            return false;
        }
    }

    /// <summary>
    /// Checks whether an error message uses the DBShield end-user error format.
    /// </summary>
    /// <param name="message">The message to check.</param>
    /// <returns>Whether the message starts with an error code and contains a concise display-safe sentence.</returns>
    public static bool IsProductUserErrorMessage(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return false;
        }

        return ProductUserErrorPattern.IsMatch(message);
    }

    /// <summary>
    /// Checks if the passed string is a valid VAT number.
    /// </summary>
    /// <param name="vatNumber">The string to check.</param>
    /// <returns>Whether the passed string is a valid VAT number.</returns>
    public static bool IsValidVatNumber(string vatNumber)
    {
        if (string.IsNullOrWhiteSpace(vatNumber))
        {
            return false;
        }

        // Only the outer whitespace is trimmed; inner spaces are kept for the general pattern
        // below.
        string normalized = vatNumber.Trim();

        // Norwegian organisation number, with optional NO prefix and an MVA suffix.
        if (Regex.IsMatch(Regex.Replace(normalized, @"\s+", string.Empty), @"^(?:NO)?\d{9}MVA$", RegexOptions.IgnoreCase))
        {
            return true;
        }

        // General VAT-like format: two-letter country prefix followed by additional VAT digits and separators.
        return Regex.IsMatch(normalized, @"^[A-Za-z]{2}[A-Za-z0-9.\- ]{3,}$");
    }

    /// <summary>
    /// Checks if the passed string is a valid object identifier (OID).
    /// </summary>
    /// <param name="value">The string to check.</param>
    /// <returns>Whether the passed string is a valid object identifier (OID).</returns>
    public static bool IsOid(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // A malformed response should fail closed instead of failing the channel.
        try
        {
            if (!OidPattern.IsMatch(value))
            {
                return false;
            }
        }
        catch (RegexMatchTimeoutException)
        {
            return false;
        }

        // ISO rules: second arc must be <= 39 for first arc 0 or 1.
        var arcs = value.Split('.');
        // int.TryParse also fails on an arc too large for int, which rejects it.
        if (arcs[0] != "2" && (!int.TryParse(arcs[1], out var secondArc) || secondArc > 39))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks if the passed string is a simple User Principal Name alias.
    /// </summary>
    /// <param name="userPrincipalNameAlias">The string to check.</param>
    /// <returns>Whether the passed string is a simple User Principal Name alias.</returns>
    public static bool IsSimpleUserPrincipalNameAlias(string userPrincipalNameAlias)
    {
        if (string.IsNullOrEmpty(userPrincipalNameAlias))
        {
            return false;
        }

        // A malformed response should fail closed instead of failing the channel.
        try
        {
            return SimpleUserPrincipalNameAliasPattern.IsMatch(userPrincipalNameAlias);
        }
        catch (RegexMatchTimeoutException)
        {
            return false;
        }
    }

    /// <summary>
    /// Checks if the passed string is an email address.
    /// </summary>
    /// <param name="emailAddress">The string to check.</param>
    /// <returns>Whether the passed string is an email address.</returns>
    public static bool IsEmail(string emailAddress)
    {
        try
        {
            _ = new MailAddress(emailAddress);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Checks whether a stored configuration value is a host name rather than an email or URI.
    /// </summary>
    /// <param name="value">The host to check.</param>
    /// <returns>Whether the value is an unambiguous domain name.</returns>
    public static bool IsDomainName(string value)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Length > EmailAddressMasker.MaximumDomainLength)
        {
            return false;
        }

        // Domain IDs must not be converted into UPNs by appending a user alias.
        if (!value.Contains('.') || value.EndsWith('.') || value.Contains('_'))
        {
            return false;
        }

        return Uri.CheckHostName(value) == UriHostNameType.Dns;
    }

    /// <summary>
    /// Determines whether an email address belongs to a Microsoft identity tenant account.
    /// </summary>
    /// <param name="emailAddress">The email address to check.</param>
    /// <returns>Whether the address is a tenant account address.</returns>
    public static bool IsTenantAccountAddress(string emailAddress)
    {
        // Substring match, so the marker anywhere in the string counts, not only in the domain.
        return (emailAddress ?? string.Empty).Contains(
            ".onmicrosoft.",
            StringComparison.OrdinalIgnoreCase
        );
    }

    /// <summary>
    /// Checks whether an email address is a plain email address with no display name,
    /// comments, or surrounding text.
    /// </summary>
    /// <param name="emailAddress">The address to check.</param>
    /// <returns>Whether the address is an email-only address.</returns>
    public static bool IsPlainEmailAddress(string emailAddress)
    {
        // Whitespace is rejected before parsing because MailAddress would trim it or accept a
        // display name around it.
        if (string.IsNullOrWhiteSpace(emailAddress) ||
            emailAddress.Any(char.IsWhiteSpace) ||
            !MailAddress.TryCreate(emailAddress, out MailAddress parsedAddress))
        {
            return false;
        }

        // MailAddress accepts values like "Name <address>" and comments. Admin-sent
        // account email addresses must be exactly the parseable mailbox value.
        return parsedAddress.Address == emailAddress;
    }

    /// <summary>
    /// Checks if the passed string is a valid URL.
    /// </summary>
    /// <param name="url">The string to check.</param>
    /// <returns>Whether the passed string is a valid URL.</returns>
    public static bool IsValidUrl(string url)
    {
        // Both checks are needed: TryCreate accepts unescaped characters that
        // IsWellFormedUriString rejects.
        return Uri.TryCreate(url, UriKind.Absolute, out Uri? uri) && Uri.IsWellFormedUriString(url, UriKind.Absolute);
    }

    /// <summary>
    /// Checks whether a URL points to the local computer.
    /// </summary>
    /// <param name="url">The URL to check.</param>
    /// <returns>Whether the host is a loopback host or ends with .localhost.</returns>
    public static bool IsLocalhostUrl(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return false;
        }

        // The URL is rewritten by CleanHttpsUrl before parsing, so the result depends on that
        // rewrite.
        var fixedUrl = ObjectValidationService.CleanHttpsUrl(url);

        if (!Uri.TryCreate(fixedUrl, UriKind.Absolute, out Uri? uri))
        {
            return false;
        }

        return
            uri.IsLoopback ||
            uri.Host.EndsWith(".localhost", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks if the passed URL is an HTTPS URL (ignoring casing).
    /// </summary>
    /// <param name="url">The URL to check.</param>
    /// <returns>Whether the passed URL is a valid HTTPS URL.</returns>
    public static bool IsHttpsUrl(string url)
    {
        return Uri.TryCreate(url, UriKind.Absolute, out Uri? uri) ? uri.Scheme == Uri.UriSchemeHttps : false;
    }

	/// <summary>
	/// Checks whether a URL is an HTTPS URL that contains no user information.
	/// </summary>
	/// <param name="url">The URL to check.</param>
	/// <returns>Whether the URL uses https with no user information.</returns>
	public static bool IsHttpsUrlWithoutUserInfo(string url)
	{
		if (!IsHttpsUrl(url) ||
			!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}

		// Cannot throw here, because IsHttpsUrl has already parsed the same string.
		var uri = new Uri(url, UriKind.Absolute);
		return uri.UserInfo.Length == 0;
	}

    /// <summary>
    /// Checks if the passed string is an ISO 8601 date/time.
    /// </summary>
    /// <param name="value">The string to check.</param>
    /// <returns>Whether the passed string is an ISO 8601 date/time.</returns>
    public static bool IsIso8601DateTime(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // Despite the name, any format the invariant culture parses is accepted, such as
        // "01/02/2020", not only ISO 8601.
        return DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out _);
    }

    /// <summary>
    /// Checks if the passed string is a base64 string.
    /// </summary>
    /// <param name="value">The string to check.</param>
    /// <returns>Whether the passed string is a base64 string.</returns>
    public static bool IsBase64String(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // The decoded data is always shorter than the input, so a buffer of the input length never
        // runs short.
        Span<byte> buffer = new(new byte[value.Length]);
        return Convert.TryFromBase64String(value, buffer, out int _);
    }

    public static bool IsValidIPAddress(string ip)
    {
        if (string.IsNullOrWhiteSpace(ip))
        {
            return false;
        }

        ip = ip.Trim();

        // Plain IP (IPv4 or IPv6)
        if (IPAddress.TryParse(ip, out _))
        {
            return true;
        }

        // CIDR notation (IPv4 or IPv6)
        var parts = ip.Split('/', StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 2 &&
            IPAddress.TryParse(parts[0], out var address) &&
            int.TryParse(parts[1], out var prefix))
        {
            // CIDR bounds depend on the address family
            int maxPrefix = address.AddressFamily == AddressFamily.InterNetworkV6 ? 128 : 32;
            if (prefix >= 0 && prefix <= maxPrefix)
                return true;

            return false;
        }

        return false;
    }

    /// <summary>
    /// Checks if the passed URL is a valid Huntress SIEM collector URL.
    /// </summary>
    /// <param name="url">The URL to check.</param>
    /// <returns><inheritdoc cref="IsValidUrl" path="/returns"/> and is a valid Huntress SIEM collector URL.</returns>
    public static bool IsValidSiemHuntressUrl(string url)
    {
        return !string.IsNullOrWhiteSpace(url) &&
            Uri.TryCreate(url, UriKind.Absolute, out _) &&
            Uri.IsWellFormedUriString(url, UriKind.Absolute) &&
            url.Contains("hec.huntress.io/services/collector", StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Compares two string sequences as case-insensitive sets, ignoring empty and duplicate values.
    /// </summary>
    /// <param name="first">The first sequence to compare, or <c>null</c> for an empty sequence.</param>
    /// <param name="second">The second sequence to compare, or <c>null</c> for an empty sequence.</param>
    /// <returns>Whether the two sequences contain the same non-empty distinct strings, ignoring case and order.</returns>
    public static bool AreEqualStringLists(IEnumerable<string> first, IEnumerable<string> second)
    {
        // Values are trimmed before being added, so " a " and "A" count as the same entry.
        HashSet<string> firstSet = first?
            .Where(email => !string.IsNullOrWhiteSpace(email))
            .Select(email => email.Trim())
            .ToHashSet(StringComparer.OrdinalIgnoreCase) ?? [];

        HashSet<string> secondSet = second?
            .Where(email => !string.IsNullOrWhiteSpace(email))
            .Select(email => email.Trim())
            .ToHashSet(StringComparer.OrdinalIgnoreCase) ?? [];

        // Null and all-blank sequences both become empty sets and so compare equal.
        return firstSet.SetEquals(secondSet);
    }
}
