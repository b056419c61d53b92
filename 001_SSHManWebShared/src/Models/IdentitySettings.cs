/*
 * Carries a subscription's editable identity settings, loaded from the parent record, one domain,
 * its users, blocked PINs and allowed country codes. NormalizeSelections clears flags that other
 * choices make irrelevant. HasSameSettings compares a normalized, sorted copy of each instance, so
 * list order and those cleared flags never count as differences.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentitySettings
    {
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("AvailableSecurityTokenTypes")]
        public List<string> AvailableSecurityTokenTypes { get; set; } = new List<string>();

        [JsonPropertyName("KeyMustBeAssignedToUser")]
        public bool KeyMustBeAssignedToUser { get; set; }

        [JsonPropertyName("AllowUsersToBYOK")]
        public bool AllowUsersToBYOK { get; set; }

        [JsonPropertyName("UseSamePrivateKeyForSecondary")]
        public bool UseSamePrivateKeyForSecondary { get; set; }

        [JsonPropertyName("AssignToAllLicensedUsers")]
        public bool AssignToAllLicensedUsers { get; set; }

        [JsonPropertyName("IdentityUsers")]
        public List<AADObjectModel> IdentityUsers { get; set; } = new List<AADObjectModel>();

        [JsonPropertyName("Domain")]
        public IdentityDomainDetails Domain { get; set; } = new IdentityDomainDetails();

        [JsonPropertyName("MaximumNumberOfSecurityTokens")]
        public int MaximumNumberOfSecurityTokens { get; set; }

        [JsonPropertyName("HighAffinity")]
        public bool HighAffinity { get; set; }

        [JsonPropertyName("PUKRecovery")]
        public bool PUKRecovery { get; set; }

        [JsonPropertyName("MfaAuthorizeUnblock")]
        public bool MfaAuthorizeUnblock { get; set; }

        [JsonPropertyName("IdAuthorizeUnblock")]
        public bool IdAuthorizeUnblock { get; set; }

        /// <summary>
        /// "Always" applies when the JSON omits these; the database constructor overwrites both
        /// from the parent record.
        /// </summary>
        [JsonPropertyName("PinPolicy")]
        public string PinPolicy { get; set; } = "Always";

        [JsonPropertyName("TouchPolicy")]
        public string TouchPolicy { get; set; } = "Always";

        [JsonPropertyName("PinRules")]
        public ShieldPinPolicy PinRules { get; set; } = new ShieldPinPolicy();

        [JsonPropertyName("AllowedCountryCodes")]
        public List<string> AllowedCountryCodes { get; set; } = new List<string>();

        /// <summary>
        /// The JSON constructor leaves every property at its initializer default; the booleans and
        /// MaximumNumberOfSecurityTokens start at false and 0.
        /// </summary>
        [JsonConstructor]
        public IdentitySettings()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for any null argument, so a domain record is required here,
        /// unlike in the onboarding details constructors.
        /// </summary>
        public IdentitySettings(DBShieldIdentitySubParent dbIdentityParent, DBShieldIdentityDomain dbDomain, List<DBShieldAdditionalDomainEnding> dbAdditionalDomainEndings, List<DBShieldAltAccount> dbAltAccounts, List<DBShieldIdentityUser> dbIdentityUsers, List<string> blockedPins, List<string> allowedCountryCodes)
        {
            ArgumentNullException.ThrowIfNull(dbIdentityParent);
            ArgumentNullException.ThrowIfNull(dbDomain);
            ArgumentNullException.ThrowIfNull(dbAdditionalDomainEndings);
            ArgumentNullException.ThrowIfNull(dbAltAccounts);
            ArgumentNullException.ThrowIfNull(dbIdentityUsers);
            ArgumentNullException.ThrowIfNull(blockedPins);
            ArgumentNullException.ThrowIfNull(allowedCountryCodes);

            SubscriptionID = dbIdentityParent.SubscriptionID;
            AvailableSecurityTokenTypes = dbIdentityParent.GetAvailableSecurityTokenTypes();
            KeyMustBeAssignedToUser = dbIdentityParent.KeyMustBeAssignedToUser;
            AllowUsersToBYOK = dbIdentityParent.AllowUsersToBYOK;
            UseSamePrivateKeyForSecondary = dbIdentityParent.UseSamePrivateKeyForSecondary;
            AssignToAllLicensedUsers = dbIdentityParent.AssignToAllLicensedUsers;
            IdentityUsers = dbIdentityUsers.Select(dbIdentityUser => new AADObjectModel(dbIdentityUser.ObjectID, dbIdentityUser.DisplayName, dbIdentityUser.ObjectType)).ToList();
            Domain = new IdentityDomainDetails(dbDomain, dbAdditionalDomainEndings, dbAltAccounts);
            PinPolicy = dbIdentityParent.PinPolicy;
            TouchPolicy = dbIdentityParent.TouchPolicy;
            // Blocked PINs go into PinRules together with the parent record, not into a separate
            // property.
            PinRules = new ShieldPinPolicy(dbIdentityParent, blockedPins);
            MaximumNumberOfSecurityTokens = dbIdentityParent.MaximumNumberOfSecurityTokens;
            HighAffinity = dbIdentityParent.HighAffinity;
            PUKRecovery = dbIdentityParent.PUKRecovery;
            MfaAuthorizeUnblock = dbIdentityParent.MfaAuthorizeUnblock;
            IdAuthorizeUnblock = dbIdentityParent.IdAuthorizeUnblock;
            // Stores the caller's list object itself, so later changes the caller makes to that
            // list show up here.
            AllowedCountryCodes = allowedCountryCodes;
        }

        /// <summary>
        /// Changes this instance in place. KeyMustBeAssignedToUser forces AllowUsersToBYOK off, and
        /// PUKRecovery off forces both unblock flags off. Example: PUKRecovery false with
        /// MfaAuthorizeUnblock true leaves MfaAuthorizeUnblock false.
        /// </summary>
        public void NormalizeSelections()
        {
            if (KeyMustBeAssignedToUser)
            {
                AllowUsersToBYOK = false;
            }

            if (!PUKRecovery)
            {
                MfaAuthorizeUnblock = false;
                IdAuthorizeUnblock = false;
            }
        }

        public bool HasSameSettings(IdentitySettings other)
        {
            ArgumentNullException.ThrowIfNull(other);
            // Compares the normalized JSON text of both sides; neither instance is modified.
            return GetComparableSettings() == other.GetComparableSettings();
        }

        private string GetComparableSettings()
        {
            // The JSON round trip makes a copy, so the normalizing and sorting below never touch
            // this instance or its lists.
            IdentitySettings comparableSettings =
                System.Text.Json.JsonSerializer.Deserialize<IdentitySettings>(
                    System.Text.Json.JsonSerializer.Serialize(this)) ?? new IdentitySettings();

            // Example: two instances that differ only in AllowUsersToBYOK, both with
            // KeyMustBeAssignedToUser true, compare equal after this call.
            comparableSettings.NormalizeSelections();
            // An ordinal sort puts "B" before "a". Input order no longer matters, but case and
            // duplicates still do, so ["A","A"] and ["A"] differ.
            comparableSettings.AvailableSecurityTokenTypes = comparableSettings.AvailableSecurityTokenTypes
                .Order(StringComparer.Ordinal)
                .ToList();
            comparableSettings.AllowedCountryCodes = comparableSettings.AllowedCountryCodes
                .Order(StringComparer.Ordinal)
                .ToList();
            comparableSettings.PinRules.BlockedPins = comparableSettings.PinRules.BlockedPins
                .Order(StringComparer.Ordinal)
                .ToList();
            comparableSettings.IdentityUsers = comparableSettings.IdentityUsers
                .OrderBy(identityUser => identityUser.ObjectId, StringComparer.Ordinal)
                .ToList();
            // Endings sort ignoring case, but the serialized text keeps each ending's case, so
            // "Corp.com" and "corp.com" still differ.
            comparableSettings.Domain.AdditionalDomainEndings = comparableSettings.Domain.AdditionalDomainEndings
                .OrderBy(domainEnding => domainEnding.DomainEnding, StringComparer.OrdinalIgnoreCase)
                .ToList();

            return System.Text.Json.JsonSerializer.Serialize(comparableSettings);
        }
    }
}
