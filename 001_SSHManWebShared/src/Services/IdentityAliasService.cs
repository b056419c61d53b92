using System;
using System.Collections.Generic;
using System.Linq;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Helps derive and normalize DBShield identity aliases and user principal names.
/// </summary>
public static class IdentityAliasService
{
    /// <summary>
    /// Extracts the local alias from a user principal name.
    /// </summary>
    /// <param name="userPrincipalName">The user principal name to inspect.</param>
    /// <returns>The alias before the at sign, or an empty string when no alias is available.</returns>
    public static string GetAlias(string userPrincipalName)
    {
        if (string.IsNullOrWhiteSpace(userPrincipalName))
        {
            return string.Empty;
        }

        // Splits on the first at sign; a value with no at sign is returned whole and trimmed.
        return userPrincipalName.Trim().Split('@')[0];
    }

    /// <summary>
    /// Extracts the domain ending from a user principal name.
    /// </summary>
    /// <param name="userPrincipalName">The user principal name to inspect.</param>
    /// <returns>The normalized domain ending, or an empty string when the user principal name has no domain.</returns>
    public static string GetDomainEnding(string userPrincipalName)
    {
        if (string.IsNullOrWhiteSpace(userPrincipalName))
        {
            return string.Empty;
        }

        string normalized = userPrincipalName.Trim();
        int separatorIndex = normalized.LastIndexOf('@');

        return separatorIndex < 0 || separatorIndex == normalized.Length - 1
            ? string.Empty
            : normalized[(separatorIndex + 1)..].ToLowerInvariant();
    }

    /// <summary>
    /// Applies the configured alt account alias prefix or suffix.
    /// </summary>
    /// <param name="alias">The source alias.</param>
    /// <param name="aliasPrefix">The optional alias prefix.</param>
    /// <param name="aliasSuffix">The optional alias suffix.</param>
    /// <returns>The alias with configured prefix or suffix applied.</returns>
    public static string BuildAltAlias(string alias, string aliasPrefix, string aliasSuffix)
    {
        // When both are configured only the prefix is applied; CleanAltAlias strips both, so the
        // two are not exact inverses.
        if (!string.IsNullOrWhiteSpace(aliasPrefix))
        {
            // The alias is not trimmed or checked; a null alias yields just the prefix.
            return aliasPrefix + alias;
        }

        if (!string.IsNullOrWhiteSpace(aliasSuffix))
        {
            return alias + aliasSuffix;
        }

        return alias;
    }

    /// <summary>
    /// Gets all known domain endings for an identity domain, including additional domains.
    /// </summary>
    /// <param name="domainName">The primary identity domain name.</param>
    /// <param name="additionalDomainNames">Additional domain names to include.</param>
    /// <returns>Known domain endings, without duplicates or surrounding whitespace.</returns>
    public static HashSet<string> GetDomainEndings(
        string domainName,
        IEnumerable<string> additionalDomainNames
    )
    {
        ArgumentNullException.ThrowIfNull(additionalDomainNames);

        // The set is case-insensitive and values are lowercased on add, so lookups and stored
        // values both agree.
        HashSet<string> domainEndings = new(StringComparer.OrdinalIgnoreCase);
        // A null or blank primary domain is skipped rather than rejected.
        AddDomainEnding(domainEndings, domainName);

        foreach (string additionalDomainName in additionalDomainNames)
        {
            AddDomainEnding(domainEndings, additionalDomainName);
        }

        return domainEndings;
    }

    /// <summary>
    /// Normalizes domain names for persistence and comparison.
    /// </summary>
    /// <param name="domainNames">The domain names to normalize.</param>
    /// <returns>Distinct, trimmed, lowercase domain names sorted using ordinal comparison.</returns>
    public static List<string> NormalizeDomainNames(IEnumerable<string> domainNames)
    {
        ArgumentNullException.ThrowIfNull(domainNames);

        return domainNames
            .Where(domainName => !string.IsNullOrWhiteSpace(domainName))
            .Select(domainName => domainName.Trim().ToLowerInvariant())
            .Distinct()
            .Order(StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Compares two domain endings using a case-insensitive, trim-insensitive check.
    /// </summary>
    /// <param name="domainEnding">The domain ending to check.</param>
    /// <param name="otherDomainEnding">The domain ending to compare against.</param>
    /// <returns>Whether the domain endings match.</returns>
    public static bool IsSameDomainEnding(string domainEnding, string otherDomainEnding)
    {
        return string.Equals(
            (domainEnding ?? string.Empty).Trim(),
            (otherDomainEnding ?? string.Empty).Trim(),
            StringComparison.OrdinalIgnoreCase
        );
    }

    /// <summary>
    /// Builds a user principal name from an alias and domain ending.
    /// </summary>
    /// <param name="alias">The alias.</param>
    /// <param name="domainEnding">The domain ending.</param>
    /// <returns>The user principal name with a lowercase trimmed domain ending.</returns>
    public static string BuildUserPrincipalName(string alias, string domainEnding)
    {
        // Throws on a null domain ending; the alias is used unchanged, including its case.
        return alias + "@" + domainEnding.ToLowerInvariant().Trim();
    }

    /// <summary>
    /// Builds a user principal name for an alt account alias and domain ending.
    /// </summary>
    /// <param name="alias">The source alias.</param>
    /// <param name="aliasPrefix">The alt account alias prefix.</param>
    /// <param name="aliasSuffix">The alt account alias suffix.</param>
    /// <param name="altAccountDomainEnding">The domain ending for the alt account.</param>
    /// <returns>The lowercase user principal name.</returns>
    public static string BuildAltUserPrincipalName(
        string alias,
        string aliasPrefix,
        string aliasSuffix,
        string altAccountDomainEnding
    )
    {
        // Lowercasing happens after the prefix or suffix is added, so configured affixes are
        // lowercased too.
        return BuildUserPrincipalName(
            BuildAltAlias(alias, aliasPrefix, aliasSuffix).ToLowerInvariant(),
            altAccountDomainEnding
        );
    }

    /// <summary>
    /// Checks whether a user principal name exactly matches an alias and any known domain ending.
    /// </summary>
    /// <param name="userPrincipalName">The user principal name to check.</param>
    /// <param name="alias">The expected alias.</param>
    /// <param name="domainEndings">The known domain endings.</param>
    /// <returns>Whether the user principal name exactly matches an alias and known domain ending.</returns>
    public static bool IsUserPrincipalNameForAlias(
        string userPrincipalName,
        string alias,
        IEnumerable<string> domainEndings
    )
    {
        if (string.IsNullOrWhiteSpace(userPrincipalName) || string.IsNullOrWhiteSpace(alias))
        {
            return false;
        }

        // Throws if domainEndings is null; an empty sequence returns false.
        foreach (string domainEnding in domainEndings)
        {
            string sentUserPrincipalName = userPrincipalName.Trim();
            // The alias is not trimmed here, so an alias with outer whitespace never matches.
            string expectedUserPrincipalName = BuildUserPrincipalName(alias, domainEnding);

            if (
                string.Equals(
                    sentUserPrincipalName,
                    expectedUserPrincipalName,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            {
                return true;
            }
        }

        return false;
    }

    private static void AddDomainEnding(
        HashSet<string> domainEndings,
        string domainEnding
    )
    {
        if (!string.IsNullOrWhiteSpace(domainEnding))
        {
            _ = domainEndings.Add(domainEnding.ToLowerInvariant().Trim());
        }
    }

    /// <summary>
    /// Cleans an alt account alias by removing prefix and suffix.
    /// </summary>
    /// <param name="alias">The alias to clean.</param>
    /// <param name="aliasPrefix">The alt account alias prefix.</param>
    /// <param name="aliasSuffix">The alt account alias suffix.</param>
    /// <returns>The alias without prefix/suffix.</returns>
    public static string CleanAltAlias(
        string alias,
        string aliasPrefix,
        string aliasSuffix)
    {
        string cleanedAlias = alias;

        // Prefix and suffix are both removed when present, case-insensitively; "adm-joe-x" with
        // "adm-" and "-x" gives "joe".
        if (!string.IsNullOrWhiteSpace(aliasPrefix) && cleanedAlias.StartsWith(aliasPrefix, StringComparison.OrdinalIgnoreCase))
            cleanedAlias = cleanedAlias[aliasPrefix.Length..];

        // Checked on the already-shortened alias, so a prefix and suffix that overlap cannot both
        // be removed.
        if (!string.IsNullOrWhiteSpace(aliasSuffix) && cleanedAlias.EndsWith(aliasSuffix, StringComparison.OrdinalIgnoreCase))
            cleanedAlias = cleanedAlias[..^aliasSuffix.Length];

        return cleanedAlias;
    }
}
