/*
 * Holds one domain's identity settings and serializes them to JSON under fixed property names. An
 * instance is built in one of two ways: deserialized, where missing properties keep the defaults
 * set below, or copied from database rows through the two non-JSON constructors. The remaining
 * methods read the stored endings and alt accounts. They build the list of domain endings a user
 * can choose, build a sorted merged list of domain names, and check whether an alt account refers
 * to a given ending.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class IdentityDomainDetails
{
    /// <summary>
    /// Each new instance gets a fresh GUID string, so JSON without a DomainID still produces a
    /// distinct ID; the database constructor overwrites it.
    /// </summary>
    [JsonPropertyName("DomainID")]
    public string DomainID { get; set; } = Guid.NewGuid().ToString();

    [JsonPropertyName("DomainName")]
    public string DomainName { get; set; } = string.Empty;

    [JsonPropertyName("DomainNameEnabled")]
    public bool DomainNameEnabled { get; set; } = true;

    [JsonPropertyName("AdditionalDomainEndings")]
    public List<IdentityAdditionalDomainEndingDetails> AdditionalDomainEndings { get; set; } = [];

    [JsonPropertyName("AllowAllTenantDomains")]
    public bool AllowAllTenantDomains { get; set; }

    [JsonPropertyName("MFAExistingDomain")]
    public bool MFAExistingDomain { get; set; } = true;

    [JsonPropertyName("GovID")]
    public bool GovID { get; set; } = false;

    [JsonPropertyName("ITDeskBootstrap")]
    public bool ITDeskBootstrap { get; set; } = false;

    [JsonPropertyName("SmartCardEnabled")]
    public bool SmartCardEnabled { get; set; } = true;

    [JsonPropertyName("FIDO2KeyEnabled")]
    public bool FIDO2KeyEnabled { get; set; } = true;

    [JsonPropertyName("AltAccounts")]
    public List<IdentityAltAccountDetails> AltAccounts { get; set; } = [];

    /// <summary>
    /// System.Text.Json uses this empty constructor, so property initializers supply the defaults
    /// for any field the JSON omits.
    /// </summary>
    [JsonConstructor]
    public IdentityDomainDetails()
    {
    }

    /// <summary>
    /// Passes an empty alt-account list, so AltAccounts ends up empty.
    /// </summary>
    public IdentityDomainDetails(DBShieldIdentityDomain dbDomain, List<DBShieldAdditionalDomainEnding> dbAdditionalDomainEndings)
        : this(dbDomain, dbAdditionalDomainEndings, [])
    {
    }

    public IdentityDomainDetails(
        DBShieldIdentityDomain dbDomain,
        List<DBShieldAdditionalDomainEnding> dbAdditionalDomainEndings,
        List<DBShieldAltAccount> dbAltAccounts)
    {
        DomainID = dbDomain.DomainID;
        DomainName = dbDomain.DomainName;
        DomainNameEnabled = dbDomain.DomainNameEnabled;
        AdditionalDomainEndings = dbDomain.GetAdditionalDomainEndingDetails(dbAdditionalDomainEndings);
        AllowAllTenantDomains = dbDomain.AllowAllTenantDomains;
        GovID = dbDomain.GovID;
        MFAExistingDomain = dbDomain.MFAExistingDomain;
        ITDeskBootstrap = dbDomain.ITDeskBootstrap;
        SmartCardEnabled = dbDomain.SmartCardEnabled;
        FIDO2KeyEnabled = dbDomain.FIDO2KeyEnabled;
        // Callers may pass rows for many domains; only rows whose DomainID equals this domain's ID
        // by exact, case-sensitive comparison are kept.
        AltAccounts = dbAltAccounts
            .Where(dbAltAccount => dbAltAccount.DomainID == dbDomain.DomainID)
            .Select(dbAltAccount => new IdentityAltAccountDetails(dbAltAccount))
            .ToList();
    }

    /// <summary>
    /// The domainName argument comes first if DomainNameEnabled, followed by the additional endings
    /// in stored order. For example, " Example.COM " with endings ["example.com", "sub.org"] yields
    /// ["example.com", "sub.org"].
    /// </summary>
    public List<string> GetDomainEndingChoices(string domainName)
    {
        ArgumentNullException.ThrowIfNull(domainName);

        List<string> domainEndings = [];

        if (DomainNameEnabled)
        {
            AddDomainEndingChoice(domainEndings, domainName);
        }

        foreach (var additionalDomainEnding in AdditionalDomainEndings)
        {
            AddDomainEndingChoice(domainEndings, additionalDomainEnding.DomainEnding);
        }

        return domainEndings;
    }

    private static void AddDomainEndingChoice(List<string> domainEndings, string domainEnding)
    {
        // A null ending counts as empty and is skipped. Lowercasing before the Contains check
        // makes duplicates that differ only in case or spacing collapse.
        var normalizedDomainEnding = (domainEnding ?? string.Empty).Trim().ToLowerInvariant();
        if (normalizedDomainEnding.Length > 0 && !domainEndings.Contains(normalizedDomainEnding))
        {
            domainEndings.Add(normalizedDomainEnding);
        }
    }

    /// <summary>
    /// Union drops duplicates case-insensitively and keeps the first spelling seen, with verified
    /// names first. Ordinal sorting puts uppercase before lowercase. For example, verified
    /// ["b.com"], endings ["B.COM", "a.org"] and domainName "c.net" give ["a.org", "b.com",
    /// "c.net"].
    /// </summary>
    public List<string> GetDomainListNames(IEnumerable<string> verifiedDomainNames, string domainName)
    {
        ArgumentNullException.ThrowIfNull(verifiedDomainNames);
        ArgumentNullException.ThrowIfNull(domainName);

        var domainListNames = AdditionalDomainEndings
            .Select(additionalDomainEnding => additionalDomainEnding.DomainEnding)
            .ToList();

        // Only domainName is trimmed here; the additional endings go into the union as stored.
        if (!string.IsNullOrWhiteSpace(domainName))
        {
            domainListNames.Add(domainName.Trim());
        }

        return verifiedDomainNames
            .Union(domainListNames, StringComparer.OrdinalIgnoreCase)
            .Order(StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Returns false when AltAccounts is empty; the matching rule itself belongs to
    /// NamesDomainEnding.
    /// </summary>
    public bool IsUsedByAltAccount(string domainEnding)
    {
        ArgumentNullException.ThrowIfNull(domainEnding);

        return AltAccounts.Exists(altAccount => altAccount.NamesDomainEnding(domainEnding));
    }
}
