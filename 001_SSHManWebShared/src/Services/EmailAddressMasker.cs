namespace SSHManWeb.Shared.Services;

/// <summary>
/// Masks email addresses for telemetry and log emission.
/// </summary>
public static class EmailAddressMasker
{
    /// <summary>
    /// Longest domain a valid email address can have (RFC 1035).
    /// </summary>
    public const int MaximumDomainLength = 253;

    /// <summary>
    /// Longest local part a valid email address can have (RFC 5321).
    /// </summary>
    public const int MaximumLocalPartLength = 64;

    private const string MaskedPart = "***";

    /// <summary>
    /// Redacts the local part of an email address while preserving the domain.
    /// </summary>
    /// <param name="emailAddress">The email address to redact.</param>
    /// <returns>
    /// The redacted email address.
    /// </returns>
    public static string Mask(string? emailAddress)
    {
        if (string.IsNullOrWhiteSpace(emailAddress))
        {
            return string.Empty;
        }

        var trimmedAddress = emailAddress.Trim();
        // LastIndexOf splits at the final '@', so a quoted local part containing '@' stays with
        // the local part.
        var domainSeparatorIndex = trimmedAddress.LastIndexOf('@');
        if (domainSeparatorIndex < 0)
        {
            return MaskedPart;
        }

        // The domain is emitted as given, without the ASCII check GetSafeDomain applies.
        var domain = trimmedAddress[(domainSeparatorIndex + 1)..];
        if (domainSeparatorIndex == 0)
        {
            // With nothing before '@' there is no first character to keep, so "@example.test"
            // gives "***@example.test".
            return $"{MaskedPart}@{domain}";
        }

        return $"{trimmedAddress[0]}{MaskedPart}@{domain}";
    }

    /// <summary>
    /// Derives the domain of an email address only when it is safe to emit verbatim.
    /// </summary>
    /// <remarks>
    /// The domain is returned only when it is no longer than a valid domain and consists of
    /// lower-case ASCII letters, digits, dots and hyphens once lower-cased.
    /// </remarks>
    /// <param name="emailAddress">The email address to project the domain from.</param>
    /// <returns>
    /// The lower-case domain when it is plain ASCII, else <see langword="null"/>.
    /// </returns>
    public static string? GetSafeDomain(string? emailAddress)
    {
        if (string.IsNullOrWhiteSpace(emailAddress))
        {
            return null;
        }

        var trimmedAddress = emailAddress.Trim();
        var domainSeparatorIndex = trimmedAddress.LastIndexOf('@');
        if (domainSeparatorIndex < 0)
        {
            return null;
        }

        // Lower-casing comes before the character check, so upper-case letters pass and are
        // returned lower-case.
        var domain = trimmedAddress[(domainSeparatorIndex + 1)..].Trim().ToLowerInvariant();
        if (domain.Length == 0 ||
            domain.Length > MaximumDomainLength ||
            !domain.All(domainCharacter =>
                char.IsAsciiLetterLower(domainCharacter) ||
                char.IsAsciiDigit(domainCharacter) ||
                domainCharacter is '.' or '-'))
        {
            return null;
        }

        return domain;
    }

    /// <summary>
    /// Returns the full address only when both of its parts are plain ASCII.
    /// </summary>
    /// <remarks>
    /// <see cref="GetSafeDomain"/> returns the domain alone; this returns the whole address for
    /// log lines that must identify the account, under the same domain check and a check of the
    /// local part.
    /// </remarks>
    /// <param name="emailAddress">The email address to return.</param>
    /// <returns>
    /// The trimmed address with a lower-cased domain when its local part and domain are both plain
    /// ASCII, else <see langword="null"/>. The local part may hold letters, digits, dots, hyphens
    /// and plus signs, and an underscore only between two letters or digits.
    /// </returns>
    public static string? GetSafeEmailAddress(string? emailAddress)
    {
        var safeDomain = GetSafeDomain(emailAddress);
        if (safeDomain is null)
        {
            return null;
        }

        // GetSafeDomain returned non-null, so the address is non-null and contains '@'.
        var trimmedAddress = emailAddress!.Trim();
        var domainSeparatorIndex = trimmedAddress.LastIndexOf('@');
        var localPart = trimmedAddress[..domainSeparatorIndex];
        if (!IsPlainLocalPart(localPart))
        {
            return null;
        }

        return localPart + "@" + safeDomain;
    }

    /// <summary>
    /// Tests whether a local part is non-empty, short enough and plain ASCII.
    /// </summary>
    /// <remarks>
    /// Letters, digits, dots, hyphens and plus signs are accepted; an underscore only when it sits
    /// between two letters or digits. A local part containing <c>www.</c> is rejected.
    /// </remarks>
    private static bool IsPlainLocalPart(string localPart)
    {
        if (localPart.Length == 0 ||
            localPart.Length > MaximumLocalPartLength ||
            localPart.Contains("www.", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        for (var index = 0; index < localPart.Length; index++)
        {
            var localCharacter = localPart[index];
            if (localCharacter == '_')
            {
                // An underscore at either end or next to a dot, hyphen or another underscore
                // fails, so "a_b" passes and "a__b" does not.
                var interior = index > 0 && index < localPart.Length - 1 &&
                               char.IsAsciiLetterOrDigit(localPart[index - 1]) &&
                               char.IsAsciiLetterOrDigit(localPart[index + 1]);
                if (!interior)
                {
                    return false;
                }

                continue;
            }

            if (!char.IsAsciiLetterOrDigit(localCharacter) &&
                localCharacter != '.' &&
                localCharacter != '-' &&
                localCharacter != '+')
            {
                return false;
            }
        }

        return true;
    }
}
