/*
 * Holds the settings for one identity domain under a tenant profile and works out the domain
 * endings that go with it. An instance is built from IdentityDomainDetails or copied, then updated
 * through the Apply methods. ApplyCredentialSettings then narrows the credential flags using the
 * parent DBShieldIdentitySubParent. Additional endings are not stored on the object: callers pass
 * a collection in, and the Get methods filter it with BelongsTo and sort it.
 * SelectVerifiedDomainEndings and ApplyTenantDefaultDomain take the current ending list and return
 * a new one, and ApplyTenantDefaultDomain also rewrites DomainName and DomainNameEnabled.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldIdentityDomain
    {
        /// <summary>
        /// The details constructor sets this to the same tenantID it stores in TenantID; the copy
        /// constructor copies it on its own.
        /// </summary>
        [JsonPropertyName("DomainTenantID"), StringLength(40)]
        public string DomainTenantID { get; set; } = string.Empty;

        [JsonPropertyName("DomainName"), StringLength(256)]
        public string DomainName { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to true. ApplyDomainDetails forces it true whenever AllowAllTenantDomains is
        /// set, and while it is false GetDomainEndings leaves DomainName out.
        /// </summary>
        [JsonPropertyName("DomainNameEnabled")]
        public bool DomainNameEnabled { get; set; } = true;

        [JsonPropertyName("AgentURL"), StringLength(256)]
        public string AgentURL { get; set; } = string.Empty;

        [JsonPropertyName("MFAExistingDomain")]
        public bool MFAExistingDomain { get; set; } = true;

        [JsonPropertyName("AllowedOtherDomains"), StringLength(500)]
        public string AllowedOtherDomains { get; set; } = string.Empty;

        [JsonPropertyName("SmartCardEnabled")]
        public bool SmartCardEnabled { get; set; } = true;

        [JsonPropertyName("FIDO2KeyEnabled")]
        public bool FIDO2KeyEnabled { get; set; } = true;

        [JsonPropertyName("UseSamePrivateKeyForSecondary")]
        public bool UseSamePrivateKeyForSecondary { get; set; } = true;

        /// <summary>
        /// The default is the same text ApplyCredentialSettings writes when SecondaryCertEnabled is
        /// true; otherwise that method empties it.
        /// </summary>
        [JsonPropertyName("SecondaryKeySlot"), StringLength(50)]
        public string SecondaryKeySlot { get; set; } = "Slot 9d Key Management";

        [JsonPropertyName("KeyType"), StringLength(50)]
        public string KeyType { get; set; } = "RSA 2K";

        [JsonPropertyName("KeySlot"), StringLength(50)]
        public string KeySlot { get; set; } = "Slot 9a Authentication";

        public DBShieldIdentityDomain()
        {
        }

        /// <summary>
        /// Domain name and domain flags come from ApplyDomainDetails, which leaves the credential
        /// flags alone, so they keep their defaults until ApplyAllowedCredentials or
        /// ApplyCredentialSettings runs.
        /// </summary>
        public DBShieldIdentityDomain(
            string tenantID,
            string subscriptionID,
            string profileID,
            string domainID,
            IdentityDomainDetails domainDetails)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            ProfileID = profileID;
            DomainID = domainID;
            DomainTenantID = tenantID;
            ApplyDomainDetails(domainDetails);
        }

        /// <summary>
        /// Copies all 22 properties one by one, all strings or bools, so the copy shares no mutable
        /// state with source. A new property must be added here too, or copies get its default.
        /// </summary>
        public DBShieldIdentityDomain(DBShieldIdentityDomain source)
        {
            TenantID = source.TenantID;
            SubscriptionID = source.SubscriptionID;
            ProfileID = source.ProfileID;
            DomainID = source.DomainID;
            DomainTenantID = source.DomainTenantID;
            DomainName = source.DomainName;
            DomainNameEnabled = source.DomainNameEnabled;
            AllowAllTenantDomains = source.AllowAllTenantDomains;
            AgentURL = source.AgentURL;
            GovID = source.GovID;
            MFAExistingDomain = source.MFAExistingDomain;
            MFAOtherDomains = source.MFAOtherDomains;
            AllowedOtherDomains = source.AllowedOtherDomains;
            ITDeskBootstrap = source.ITDeskBootstrap;
            SmartCardEnabled = source.SmartCardEnabled;
            FIDO2KeyEnabled = source.FIDO2KeyEnabled;
            PhoneEnabled = source.PhoneEnabled;
            SecondaryCertEnabled = source.SecondaryCertEnabled;
            UseSamePrivateKeyForSecondary = source.UseSamePrivateKeyForSecondary;
            SecondaryKeySlot = source.SecondaryKeySlot;
            KeyType = source.KeyType;
            KeySlot = source.KeySlot;
        }

        [JsonPropertyName("TenantID"), StringLength(40)]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID"), StringLength(40)]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; }

        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; }

        [JsonPropertyName("AllowAllTenantDomains")]
        public bool AllowAllTenantDomains { get; set; }

        [JsonPropertyName("GovID")]
        public bool GovID { get; set; }

        [JsonPropertyName("MFAOtherDomains")]
        public bool MFAOtherDomains { get; set; }

        [JsonPropertyName("ITDeskBootstrap")]
        public bool ITDeskBootstrap { get; set; }

        [JsonPropertyName("PhoneEnabled")]
        public bool PhoneEnabled { get; set; }

        [JsonPropertyName("SecondaryCertEnabled")]
        public bool SecondaryCertEnabled { get; set; }

        public void ApplyDomainDetails(IdentityDomainDetails domainDetails)
        {
            DomainName = domainDetails.DomainName;
            AllowAllTenantDomains = domainDetails.AllowAllTenantDomains;
            // The name counts as enabled when either flag is set: DomainNameEnabled false with
            // AllowAllTenantDomains true stores true.
            DomainNameEnabled = domainDetails.DomainNameEnabled || AllowAllTenantDomains;
            GovID = domainDetails.GovID;
            MFAExistingDomain = domainDetails.MFAExistingDomain;
            ITDeskBootstrap = domainDetails.ITDeskBootstrap;
        }

        public void ApplyAllowedCredentials(IdentityDomainDetails domainDetails)
        {
            // ApplyCredentialSettings can only narrow the flags this sets, so calling this
            // afterwards undoes that narrowing.
            ArgumentNullException.ThrowIfNull(domainDetails);

            SmartCardEnabled = domainDetails.SmartCardEnabled;
            FIDO2KeyEnabled = domainDetails.FIDO2KeyEnabled;
        }

        public List<DBShieldAdditionalDomainEnding> GetAdditionalDomainEndings(IEnumerable<DBShieldAdditionalDomainEnding> additionalDomainEndings)
        {
            ArgumentNullException.ThrowIfNull(additionalDomainEndings);

            // Keeps the endings for which BelongsTo accepts this domain, sorted by case-sensitive
            // ordinal comparison of DomainEnding.
            return additionalDomainEndings
                .Where(additionalDomainEnding => additionalDomainEnding.BelongsTo(this))
                .OrderBy(additionalDomainEnding => additionalDomainEnding.DomainEnding, StringComparer.Ordinal)
                .ToList();
        }

        public List<IdentityAdditionalDomainEndingDetails> GetAdditionalDomainEndingDetails(
            IEnumerable<DBShieldAdditionalDomainEnding> additionalDomainEndings)
        {
            return GetAdditionalDomainEndings(additionalDomainEndings)
                .Select(additionalDomainEnding => new IdentityAdditionalDomainEndingDetails(additionalDomainEnding))
                .ToList();
        }

        public HashSet<string> GetDomainEndings(IEnumerable<DBShieldAdditionalDomainEnding> additionalDomainEndings)
        {
            // The primary name is passed only while DomainNameEnabled is true; otherwise an empty
            // string goes in its place. The additional endings follow in the same sorted order as
            // GetAdditionalDomainEndings.
            return IdentityAliasService.GetDomainEndings(
                DomainNameEnabled ? DomainName : string.Empty,
                GetAdditionalDomainEndings(additionalDomainEndings)
                    .Select(additionalDomainEnding => additionalDomainEnding.DomainEnding));
        }

        public List<IdentityAdditionalDomainEndingDetails> SelectVerifiedDomainEndings(
            IReadOnlyCollection<string> verifiedDomainNames,
            List<IdentityAdditionalDomainEndingDetails> currentDomainEndings)
        {
            ArgumentNullException.ThrowIfNull(verifiedDomainNames);
            ArgumentNullException.ThrowIfNull(currentDomainEndings);

            if (!AllowAllTenantDomains)
            {
                return KeepVerifiedDomainEndings(verifiedDomainNames, currentDomainEndings);
            }

            // With AllowAllTenantDomains set, currentDomainEndings is ignored. Every normalized
            // verified name becomes an ending except the trimmed primary name, which is matched
            // ignoring case. Example: DomainName " example.com" and verified ["example.com",
            // "example.org"] give ["example.org"].
            var domainName = DomainName.Trim();
            return IdentityAliasService.NormalizeDomainNames(verifiedDomainNames)
                .Where(verifiedDomain => !string.Equals(verifiedDomain, domainName, StringComparison.OrdinalIgnoreCase))
                .Select(verifiedDomain => new IdentityAdditionalDomainEndingDetails(verifiedDomain))
                .ToList();
        }

        public List<IdentityAdditionalDomainEndingDetails> ApplyTenantDefaultDomain(
            TenantVerifiedDomainNames tenantDomains,
            List<IdentityAdditionalDomainEndingDetails> currentDomainEndings,
            string otherReplacedDomainName = "",
            bool otherReplacedDomainNameEnabled = false)
        {
            ArgumentNullException.ThrowIfNull(tenantDomains);
            ArgumentNullException.ThrowIfNull(currentDomainEndings);
            ArgumentNullException.ThrowIfNull(otherReplacedDomainName);

            var defaultDomainName = tenantDomains.DefaultDomainName;
            // Captures the old primary name, trimmed and lower-cased, with its enabled flag before
            // DomainName is overwritten at the end. An empty otherReplacedDomainName is dropped by
            // the length check in the loop.
            var replacedDomainNames = new List<(string DomainName, bool IsEnabled)>
            {
                (DomainName.Trim().ToLowerInvariant(), DomainNameEnabled),
                (otherReplacedDomainName.Trim().ToLowerInvariant(), otherReplacedDomainNameEnabled)
            };

            // This must be computed before the filter below removes the default from the list. The
            // new primary stays enabled if all tenant domains are allowed, if the default was
            // already an additional ending, or if an enabled replaced name equals it by ordinal
            // comparison. defaultDomainName itself is not trimmed or lower-cased here.
            var defaultDomainMovesFromAdditionalDomain = AllowAllTenantDomains
                || currentDomainEndings.Exists(domainEnding =>
                    IdentityAliasService.IsSameDomainEnding(domainEnding.DomainEnding, defaultDomainName))//This domain ending exists in the existing domainendings
                || replacedDomainNames.Exists(replaced =>
                    replaced.IsEnabled && replaced.DomainName == defaultDomainName);
            // The default is removed from the additional endings because it becomes the primary
            // name; the rest are copied into new details objects.
            var updatedDomainEndings = currentDomainEndings
                .Where(domainEnding => !IdentityAliasService.IsSameDomainEnding(domainEnding.DomainEnding, defaultDomainName))
                .Select(domainEnding => new IdentityAdditionalDomainEndingDetails(domainEnding))
                .ToList();

            foreach (var replacedDomain in replacedDomainNames)
            {
                var normalizedDomainName = replacedDomain.DomainName;
                // A replaced name becomes an additional ending only if it was enabled, is
                // non-empty, differs from the default, is among the tenant's domain names and is
                // not already listed. Example: primary "a.example.com" enabled, default
                // "example.org", current ["example.org"], tenant names holding both: result
                // ["a.example.com"], DomainName "example.org", DomainNameEnabled true.
                if (replacedDomain.IsEnabled
                    && normalizedDomainName.Length > 0
                    && normalizedDomainName != defaultDomainName
                    && tenantDomains.DomainNames.Contains(normalizedDomainName)
                    && !updatedDomainEndings.Exists(domainEnding =>
                        IdentityAliasService.IsSameDomainEnding(domainEnding.DomainEnding, normalizedDomainName)))
                {
                    updatedDomainEndings.Add(new IdentityAdditionalDomainEndingDetails(normalizedDomainName));
                }
            }

            DomainName = defaultDomainName;
            DomainNameEnabled = defaultDomainMovesFromAdditionalDomain;

            return updatedDomainEndings;
        }

        public static List<IdentityAdditionalDomainEndingDetails> KeepVerifiedDomainEndings(
            IReadOnlyCollection<string> verifiedDomainNames,
            List<IdentityAdditionalDomainEndingDetails> currentDomainEndings)
        {
            ArgumentNullException.ThrowIfNull(verifiedDomainNames);
            ArgumentNullException.ThrowIfNull(currentDomainEndings);

            // The normalized verified names are held in a case-insensitive set, and each current
            // ending is trimmed before lookup. The current list's order and any duplicates are
            // kept, and the list passed in is not changed.
            var verifiedDomains = new HashSet<string>(
                IdentityAliasService.NormalizeDomainNames(verifiedDomainNames),
                StringComparer.OrdinalIgnoreCase);
            return currentDomainEndings
                .Where(domainEnding => verifiedDomains.Contains(domainEnding.DomainEnding.Trim()))
                .Select(domainEnding => new IdentityAdditionalDomainEndingDetails(domainEnding))
                .ToList();
        }

        public void ApplyCredentialSettings(DBShieldIdentitySubParent dbIdentityParent)
        {
            ArgumentNullException.ThrowIfNull(dbIdentityParent);

            // Each flag is built from the one set just above it, so the order matters. Smart card
            // needs certificate-based auth on the parent, the secondary certificate also needs
            // macOS, and the shared key also needs the parent's setting. Because SmartCardEnabled
            // is ANDed with itself, once false it stays false until ApplyAllowedCredentials sets
            // it again.
            SmartCardEnabled = SmartCardEnabled && dbIdentityParent.UsingCertificateBasedAuth;
            SecondaryCertEnabled = SmartCardEnabled && dbIdentityParent.UsingMacOS;
            UseSamePrivateKeyForSecondary = SecondaryCertEnabled && dbIdentityParent.UseSamePrivateKeyForSecondary;
            // Example: smart card on and a parent with certificate auth but not macOS gives
            // KeySlot "Slot 9a Authentication", SecondaryCertEnabled false,
            // UseSamePrivateKeyForSecondary false and an empty SecondaryKeySlot.
            KeySlot = SmartCardEnabled ? "Slot 9a Authentication" : string.Empty;
            SecondaryKeySlot = SecondaryCertEnabled ? "Slot 9d Key Management" : string.Empty;
        }
    }
}
