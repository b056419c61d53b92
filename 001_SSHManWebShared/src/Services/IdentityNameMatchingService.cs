using System.Globalization;
using System.Text;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Provides name-matching rules for DBShield identity verification.
/// </summary>
public static class IdentityNameMatchingService
{
    /// <summary>
    /// Contains both the ASCII apostrophe and the typographic right single quote.
    /// </summary>
    private static readonly char[] _punctuationTreatedAsSpace = ['-', '\'', '’', '.', ','];

    /// <summary>
    /// Checks whether both first and last names match with the DBShield name-part rules.
    /// </summary>
    /// <param name="expectedFirstName">The expected first name.</param>
    /// <param name="expectedLastName">The expected last name.</param>
    /// <param name="verifiedFirstName">The verified first name.</param>
    /// <param name="verifiedLastName">The verified last name.</param>
    /// <returns>Whether both name parts match.</returns>
    public static bool NamesMatch(
        string expectedFirstName,
        string expectedLastName,
        string verifiedFirstName,
        string verifiedLastName
    )
    {
        return NamePartMatches(expectedFirstName, verifiedFirstName)
            && NamePartMatches(expectedLastName, verifiedLastName);
    }

    /// <summary>
    /// Checks whether a verified name part satisfies the expected name part.
    /// </summary>
    /// <param name="expected">The expected name part.</param>
    /// <param name="verified">The verified name part.</param>
    /// <returns>Whether all normalized name parts from the shorter value exist in the other value.</returns>
    public static bool NamePartMatches(string expected, string verified)
    {
        // Tokens are whole words after normalisation; a partial word never matches.
        List<string> expectedParts = [.. Tokenize(expected)];
        List<string> verifiedParts = [.. Tokenize(verified)];

        // Each full token in the shorter name must appear in the other name.
        // This allows a legal middle name on either side.
        if (expectedParts.Count == 0 || verifiedParts.Count == 0)
        {
            return false;
        }

        // On equal counts the expected parts are required. Duplicates are checked only for
        // presence, so "ann ann" matches "ann".
        List<string> required = expectedParts.Count <= verifiedParts.Count ? expectedParts : verifiedParts;
        List<string> available = ReferenceEquals(required, expectedParts) ? verifiedParts : expectedParts;

        foreach (string requiredPart in required)
        {
            if (!available.Contains(requiredPart))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Normalizes a name for comparison by trimming, removing accents, lowercasing, and treating punctuation as a space.
    /// </summary>
    /// <param name="name">The name to normalize.</param>
    /// <returns>The normalized name.</returns>
    public static string NormalizeName(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return string.Empty;
        }

        // FormD splits accented letters into base letter plus combining mark, so the mark can be
        // dropped below; "José" becomes "jose".
        string trimmed = name.Trim().Normalize(NormalizationForm.FormD);
        StringBuilder normalized = new(trimmed.Length);

        // Drop combining accent marks and treat hyphens, apostrophes and similar
        // punctuation as spaces, so hyphenated or accented names match their plain forms.
        foreach (char character in trimmed)
        {
            // Only NonSpacingMark is dropped; letters without a decomposition, such as "ø", are
            // kept as they are.
            if (CharUnicodeInfo.GetUnicodeCategory(character) == UnicodeCategory.NonSpacingMark)
            {
                continue;
            }

            if (_punctuationTreatedAsSpace.Contains(character))
            {
                _ = normalized.Append(' ');
                continue;
            }

            _ = normalized.Append(char.ToLowerInvariant(character));
        }

        // Collapses runs of spaces from punctuation, so "Mary-Jane" becomes "mary jane".
        string[] parts = normalized.ToString()
            .Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        return string.Join(' ', parts);
    }

    private static List<string> Tokenize(string name)
    {
        string normalizedName = NormalizeName(name);
        if (normalizedName.Length == 0)
        {
            return [];
        }

        // NormalizeName has already collapsed spaces, so splitting on a single space leaves no
        // empty tokens.
        return [.. normalizedName.Split(' ')];
    }
}
