/*
 * Holds an alternate account tied to an identity domain, combining naming details from onboarding
 * input with security settings inherited from the domain. The building constructor copies the
 * three domain keys and the alternate ID, then runs ApplyDomainBootstrapping for security flags
 * and ApplyAltAccountDetails for names and enrollment flags. ApplyOnboardingChoices can later
 * narrow some security flags by combining the user's choices with the domain's. Both domain-driven
 * apply methods end with ApplyKeySlot, which keeps KeySlot in step with SmartCardEnabled. The copy
 * constructor duplicates every stored property, IDs included.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldAltAccount
    {
        [JsonPropertyName("AltDomainID")]
        public string AltDomainID { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("Nickname")]
        [StringLength(128)]
        public string Nickname { get; set; } = string.Empty;

        /// <summary>
        /// Serialized under the JSON name "Alias", not "AliasPrefix", so stored documents use that
        /// key.
        /// </summary>
        [JsonPropertyName("Alias")]
        public string AliasPrefix { get; set; } = string.Empty;

        [JsonPropertyName("AliasSuffix")]
        public string AliasSuffix { get; set; } = string.Empty;

        [JsonPropertyName("PrimaryDomainEnding")]
        [StringLength(256)]
        public string PrimaryDomainEnding { get; set; } = string.Empty;

        [JsonPropertyName("AltAccountDomainEnding")]
        [StringLength(256)]
        public string AltAccountDomainEnding { get; set; } = string.Empty;

        /// <summary>
        /// These true defaults only last on instances from the parameterless constructor or from
        /// JSON lacking the field; the building constructor replaces each from the domain or the
        /// details.
        /// </summary>
        [JsonPropertyName("AltAccountCanEnrollMainAccount")]
        public bool AltAccountCanEnrollMainAccount { get; set; } = true;

        [JsonPropertyName("MFAExistingDomain")]
        public bool MFAExistingDomain { get; set; } = true;

        [JsonPropertyName("SmartCardEnabled")]
        public bool SmartCardEnabled { get; set; } = true;

        [JsonPropertyName("FIDO2KeyEnabled")]
        public bool FIDO2KeyEnabled { get; set; } = true;

        [JsonPropertyName("UseSamePrivateKeyForSecondary")]
        public bool UseSamePrivateKeyForSecondary { get; set; } = true;

        /// <summary>
        /// Like KeyType below, replaced by the domain's value during bootstrapping.
        /// </summary>
        [JsonPropertyName("SecondaryKeySlot")]
        public string SecondaryKeySlot { get; set; } = "Slot 9d Key Management";

        [JsonPropertyName("KeyType")]
        public string KeyType { get; set; } = "RSA 2K";

        /// <summary>
        /// The default slot name is kept through bootstrapping while smart cards stay enabled, and
        /// cleared to empty otherwise.
        /// </summary>
        [JsonPropertyName("KeySlot")]
        public string KeySlot { get; set; } = "Slot 9a Authentication";

        public DBShieldAltAccount() { }

        /// <summary>
        /// A null argument fails at the first property read with NullReferenceException.
        /// Bootstrapping runs before the details are applied; the two touch disjoint properties, so
        /// this order only affects which runs first, and KeySlot is settled before names are set.
        /// </summary>
        public DBShieldAltAccount(DBShieldIdentityDomain dbDomain, IdentityAltAccountDetails altAccountDetails)
        {
            TenantID = dbDomain.TenantID;
            SubscriptionID = dbDomain.SubscriptionID;
            DomainID = dbDomain.DomainID;
            AltDomainID = altAccountDetails.AltDomainID;
            ApplyDomainBootstrapping(dbDomain);
            ApplyAltAccountDetails(altAccountDetails);
        }

        /// <summary>
        /// Overwrites security and key settings with the domain's values regardless of current
        /// ones, then reconciles KeySlot; IDs, names and enrollment flags are untouched.
        /// </summary>
        public void ApplyDomainBootstrapping(DBShieldIdentityDomain dbDomain)
        {
            ArgumentNullException.ThrowIfNull(dbDomain);

            GovID = dbDomain.GovID;
            MFAExistingDomain = dbDomain.MFAExistingDomain;
            MFAOtherDomains = dbDomain.MFAOtherDomains;
            ITDeskBootstrap = dbDomain.ITDeskBootstrap;
            SmartCardEnabled = dbDomain.SmartCardEnabled;
            FIDO2KeyEnabled = dbDomain.FIDO2KeyEnabled;
            SecondaryCertEnabled = dbDomain.SecondaryCertEnabled;
            UseSamePrivateKeyForSecondary = dbDomain.UseSamePrivateKeyForSecondary;
            SecondaryKeySlot = dbDomain.SecondaryKeySlot;
            KeyType = dbDomain.KeyType;
            ApplyKeySlot();
        }

        /// <summary>
        /// Each of the four flags ends true only if both the user's choice and the domain allow it,
        /// so details SmartCardEnabled true with domain false gives false. MFAOtherDomains,
        /// ITDeskBootstrap and SecondaryCertEnabled keep their values. ApplyKeySlot follows because
        /// SmartCardEnabled may have just turned false.
        /// </summary>
        public void ApplyOnboardingChoices(IdentityAltAccountDetails altAccountDetails, DBShieldIdentityDomain dbDomain)
        {
            ArgumentNullException.ThrowIfNull(altAccountDetails);
            ArgumentNullException.ThrowIfNull(dbDomain);

            GovID = altAccountDetails.GovID && dbDomain.GovID;
            MFAExistingDomain = altAccountDetails.MFAExistingDomain && dbDomain.MFAExistingDomain;
            SmartCardEnabled = altAccountDetails.SmartCardEnabled && dbDomain.SmartCardEnabled;
            FIDO2KeyEnabled = altAccountDetails.FIDO2KeyEnabled && dbDomain.FIDO2KeyEnabled;
            ApplyKeySlot();
        }

        /// <summary>
        /// Disabled smart cards clear KeySlot to empty; enabled ones restore the default slot name
        /// only when KeySlot is null or empty, so a slot already set is kept.
        /// </summary>
        private void ApplyKeySlot()
        {
            if (!SmartCardEnabled)
            {
                KeySlot = string.Empty;
                return;
            }

            if (string.IsNullOrEmpty(KeySlot))
            {
                KeySlot = "Slot 9a Authentication";
            }
        }

        /// <summary>
        /// Copies each stored property one by one; a property added to the class must also be added
        /// here, or copies keep its default. A null source throws at the first read.
        /// </summary>
        public DBShieldAltAccount(DBShieldAltAccount source)
        {
            TenantID = source.TenantID;
            SubscriptionID = source.SubscriptionID;
            AltDomainID = source.AltDomainID;
            DomainID = source.DomainID;
            Nickname = source.Nickname;
            AliasPrefix = source.AliasPrefix;
            AliasSuffix = source.AliasSuffix;
            PrimaryDomainEnding = source.PrimaryDomainEnding;
            AltAccountDomainEnding = source.AltAccountDomainEnding;
            MainAccountCanEnrollAltAccount = source.MainAccountCanEnrollAltAccount;
            AltAccountCanEnrollMainAccount = source.AltAccountCanEnrollMainAccount;
            GovID = source.GovID;
            MFAExistingDomain = source.MFAExistingDomain;
            MFAOtherDomains = source.MFAOtherDomains;
            ITDeskBootstrap = source.ITDeskBootstrap;
            SmartCardEnabled = source.SmartCardEnabled;
            FIDO2KeyEnabled = source.FIDO2KeyEnabled;
            SecondaryCertEnabled = source.SecondaryCertEnabled;
            UseSamePrivateKeyForSecondary = source.UseSamePrivateKeyForSecondary;
            SecondaryKeySlot = source.SecondaryKeySlot;
            KeyType = source.KeyType;
            KeySlot = source.KeySlot;
        }

        /// <summary>
        /// Sets only names, domain endings and the two enrollment-direction flags, leaving IDs and
        /// security settings as they are.
        /// </summary>
        public void ApplyAltAccountDetails(IdentityAltAccountDetails altAccountDetails)
        {
            Nickname = altAccountDetails.Nickname;
            AliasPrefix = altAccountDetails.AliasPrefix;
            AliasSuffix = altAccountDetails.AliasSuffix;
            PrimaryDomainEnding = altAccountDetails.PrimaryDomainEnding;
            AltAccountDomainEnding = altAccountDetails.AltAccountDomainEnding;
            MainAccountCanEnrollAltAccount = altAccountDetails.MainAccountCanEnrollAltAccount;
            AltAccountCanEnrollMainAccount = altAccountDetails.AltAccountCanEnrollMainAccount;
        }

        /// <summary>
        /// These strings have no initializer, so they are null on instances from the parameterless
        /// constructor until set or deserialized.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; }

        [JsonPropertyName("MainAccountCanEnrollAltAccount")]
        public bool MainAccountCanEnrollAltAccount { get; set; }

        [JsonPropertyName("GovID")]
        public bool GovID { get; set; }

        [JsonPropertyName("MFAOtherDomains")]
        public bool MFAOtherDomains { get; set; }

        [JsonPropertyName("ITDeskBootstrap")]
        public bool ITDeskBootstrap { get; set; }

        [JsonPropertyName("SecondaryCertEnabled")]
        public bool SecondaryCertEnabled { get; set; }
    }
}
