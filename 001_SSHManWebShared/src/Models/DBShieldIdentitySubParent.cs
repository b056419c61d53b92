/*
 * Stores the tenant-wide identity profile and exposes it as an IShieldCAProfile. It covers
 * certificate authority references, security token options, PIN and touch rules, and deletion
 * markers. An instance starts from onboarding details or from a copy, and ApplySettings later
 * overwrites the editable options. The available token types are kept as one JSON string, and the
 * Get methods turn it back into a list. DBShieldIdentityDomain.ApplyCredentialSettings reads
 * UsingCertificateBasedAuth, UsingMacOS and UseSamePrivateKeyForSecondary from here.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldIdentitySubParent : IShieldCAProfile
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; }

        [JsonPropertyName("EZCAUrl")]
        public string EZCAUrl { get; set; } = string.Empty;

        [JsonPropertyName("ParentCAID")]
        public string ParentCAID { get; set; } = string.Empty;

        [JsonPropertyName("ParentPEMCertificate")]
        public string ParentPEMCertificate { get; set; } = string.Empty;

        [JsonPropertyName("IssuingCAID")]
        public string IssuingCAID { get; set; } = string.Empty;

        [JsonPropertyName("IssuingCATemplate")]
        public string IssuingCATemplate { get; set; } = string.Empty;

        [JsonPropertyName("IssuingPEMCertificate")]
        public string IssuingPEMCertificate { get; set; } = string.Empty;

        [JsonPropertyName("CALocation")]
        public string CALocation { get; set; } = string.Empty;

        [JsonPropertyName("PendingCSR")]
        public string PendingCSR { get; set; } = string.Empty;

        /// <summary>
        /// Holds a JSON array of strings, written through SetAvailableSecurityTokenTypes and read
        /// through GetAvailableSecurityTokenTypes.
        /// </summary>
        [JsonPropertyName("AvailableSecurityTokenTypes")]
        public string AvailableSecurityTokenTypes { get; set; } = string.Empty;

        /// <summary>
        /// When false, DBShieldIdentityDomain.ApplyCredentialSettings turns off smart card and
        /// every flag that depends on it.
        /// </summary>
        [JsonPropertyName("UsingCertificateBasedAuth")]
        public bool UsingCertificateBasedAuth { get; set; }

        [JsonPropertyName("AllowUsersToBYOK")]
        public bool AllowUsersToBYOK { get; set; }

        /// <summary>
        /// Needed, together with smart card, for a domain's SecondaryCertEnabled to stay true.
        /// </summary>
        [JsonPropertyName("UsingMacOS")]
        public bool UsingMacOS { get; set; }

        /// <summary>
        /// Defaults to true. A domain keeps its own matching flag only when this and its secondary
        /// certificate are both on.
        /// </summary>
        [JsonPropertyName("UseSamePrivateKeyForSecondary")]
        public bool UseSamePrivateKeyForSecondary { get; set; } = true;

        [JsonPropertyName("KeyMustBeAssignedToUser")]
        public bool KeyMustBeAssignedToUser { get; set; }

        [JsonPropertyName("AssignToAllLicensedUsers")]
        public bool AssignToAllLicensedUsers { get; set; } = true;

        [JsonPropertyName("OnPremInfra")]
        public bool OnPremInfra { get; set; } = true;

        [JsonPropertyName("ExistingADCS")]
        public bool ExistingADCS { get; set; }

        [JsonPropertyName("ExternalRootCA")]
        public bool ExternalRootCA { get; set; }

        /// <summary>
        /// The PIN and touch rules keep these defaults through onboarding; only ApplySettings
        /// changes them.
        /// </summary>
        [JsonPropertyName("PinPolicy")]
        public string PinPolicy { get; set; } = "Always";

        [JsonPropertyName("TouchPolicy")]
        public string TouchPolicy { get; set; } = "Always";

        [JsonPropertyName("PinRetries")]
        public int PinRetries { get; set; } = 4;

        [JsonPropertyName("MinPinLength")]
        public int MinPinLength { get; set; } = 6;

        [JsonPropertyName("UpperCasePin")]
        public bool UpperCasePin { get; set; }

        [JsonPropertyName("LowerCasePin")]
        public bool LowerCasePin { get; set; }

        [JsonPropertyName("NumbersPin")]
        public bool NumbersPin { get; set; } = true;

        [JsonPropertyName("SpecialCharactersPin")]
        public bool SpecialCharactersPin { get; set; }

        [JsonPropertyName("PUKRecovery")]
        public bool PUKRecovery { get; set; } = true;

        [JsonPropertyName("MfaAuthorizeUnblock")]
        public bool MfaAuthorizeUnblock { get; set; }

        [JsonPropertyName("IdAuthorizeUnblock")]
        public bool IdAuthorizeUnblock { get; set; }

        [JsonPropertyName("MaximumNumberOfSecurityTokens")]
        public int MaximumNumberOfSecurityTokens { get; set; } = 2;

        [JsonPropertyName("HighAffinity")]
        public bool HighAffinity { get; set; }

        [JsonPropertyName("FinishedSetup")]
        public bool FinishedSetup { get; set; }

        /// <summary>
        /// Deleted, DeletedDate and DeletedBy are carried by the copy constructor; no method here
        /// sets them.
        /// </summary>
        [JsonPropertyName("Deleted")]
        public bool Deleted { get; set; }

        [JsonPropertyName("DeletedDate")]
        public DateTimeOffset? DeletedDate { get; set; }

        [JsonPropertyName("DeletedBy")]
        public string DeletedBy { get; set; } = string.Empty;

        public DBShieldIdentitySubParent()
        {
        }

        /// <summary>
        /// onboardingDetails is read before any check, so passing null throws
        /// NullReferenceException.
        /// </summary>
        public DBShieldIdentitySubParent(string tenantID, IdentityOnboardingDetails onboardingDetails)
        {
            TenantID = tenantID;
            SubscriptionID = onboardingDetails.SubscriptionID;
            ProfileID = onboardingDetails.ProfileID;
            ApplyOnboardingDetails(onboardingDetails);
        }

        /// <summary>
        /// Copies every property one by one. All are strings, bools, ints or a nullable
        /// DateTimeOffset, so the copy shares no mutable state with source.
        /// </summary>
        public DBShieldIdentitySubParent(DBShieldIdentitySubParent source)
        {
            TenantID = source.TenantID;
            SubscriptionID = source.SubscriptionID;
            ProfileID = source.ProfileID;
            EZCAUrl = source.EZCAUrl;
            ParentCAID = source.ParentCAID;
            ParentPEMCertificate = source.ParentPEMCertificate;
            IssuingCAID = source.IssuingCAID;
            IssuingCATemplate = source.IssuingCATemplate;
            IssuingPEMCertificate = source.IssuingPEMCertificate;
            CALocation = source.CALocation;
            PendingCSR = source.PendingCSR;
            AvailableSecurityTokenTypes = source.AvailableSecurityTokenTypes;
            UsingCertificateBasedAuth = source.UsingCertificateBasedAuth;
            AllowUsersToBYOK = source.AllowUsersToBYOK;
            UsingMacOS = source.UsingMacOS;
            UseSamePrivateKeyForSecondary = source.UseSamePrivateKeyForSecondary;
            KeyMustBeAssignedToUser = source.KeyMustBeAssignedToUser;
            AssignToAllLicensedUsers = source.AssignToAllLicensedUsers;
            OnPremInfra = source.OnPremInfra;
            ExistingADCS = source.ExistingADCS;
            ExternalRootCA = source.ExternalRootCA;
            PinPolicy = source.PinPolicy;
            TouchPolicy = source.TouchPolicy;
            PinRetries = source.PinRetries;
            MinPinLength = source.MinPinLength;
            UpperCasePin = source.UpperCasePin;
            LowerCasePin = source.LowerCasePin;
            NumbersPin = source.NumbersPin;
            SpecialCharactersPin = source.SpecialCharactersPin;
            PUKRecovery = source.PUKRecovery;
            MfaAuthorizeUnblock = source.MfaAuthorizeUnblock;
            IdAuthorizeUnblock = source.IdAuthorizeUnblock;
            MaximumNumberOfSecurityTokens = source.MaximumNumberOfSecurityTokens;
            HighAffinity = source.HighAffinity;
            FinishedSetup = source.FinishedSetup;
            Deleted = source.Deleted;
            DeletedDate = source.DeletedDate;
            DeletedBy = source.DeletedBy;
        }

        /// <summary>
        /// UsingCertificateBasedAuth and UsingMacOS are forced to true whatever the input holds.
        /// The PIN, touch and token limit settings are left alone. A null token list throws here
        /// before any property is changed.
        /// </summary>
        public void ApplyOnboardingDetails(IdentityOnboardingDetails onboardingDetails)
        {
            SetAvailableSecurityTokenTypes(onboardingDetails.AvailableSecurityTokenTypes);
            UsingCertificateBasedAuth = true;
            KeyMustBeAssignedToUser = onboardingDetails.KeyMustBeAssignedToUser;
            AllowUsersToBYOK = onboardingDetails.AllowUsersToBYOK;
            AssignToAllLicensedUsers = onboardingDetails.AssignToAllLicensedUsers;
            UsingMacOS = true;
            UseSamePrivateKeyForSecondary = onboardingDetails.UseSamePrivateKeyForSecondary;
            OnPremInfra = onboardingDetails.OnPremInfra;
            ExistingADCS = onboardingDetails.ExistingADCS;
            ExternalRootCA = onboardingDetails.ExternalRootCA;
        }

        public void ApplySettings(IdentitySettings identitySettings)
        {
            // Both null checks run before the first write, and SetAvailableSecurityTokenTypes
            // checks its list before assigning. A null settings object, PinRules or token list
            // therefore leaves the object unchanged.
            ArgumentNullException.ThrowIfNull(identitySettings);
            ArgumentNullException.ThrowIfNull(identitySettings.PinRules);

            // The CA references, infrastructure flags, UsingCertificateBasedAuth and UsingMacOS
            // are not touched here; they keep whatever onboarding or a copy set.
            SetAvailableSecurityTokenTypes(identitySettings.AvailableSecurityTokenTypes);
            KeyMustBeAssignedToUser = identitySettings.KeyMustBeAssignedToUser;
            AllowUsersToBYOK = identitySettings.AllowUsersToBYOK;
            UseSamePrivateKeyForSecondary = identitySettings.UseSamePrivateKeyForSecondary;
            AssignToAllLicensedUsers = identitySettings.AssignToAllLicensedUsers;
            PinPolicy = identitySettings.PinPolicy;
            TouchPolicy = identitySettings.TouchPolicy;
            PinRetries = identitySettings.PinRules.PinRetries;
            MinPinLength = identitySettings.PinRules.MinPinLength;
            UpperCasePin = identitySettings.PinRules.UpperCasePin;
            LowerCasePin = identitySettings.PinRules.LowerCasePin;
            NumbersPin = identitySettings.PinRules.NumbersPin;
            SpecialCharactersPin = identitySettings.PinRules.SpecialCharactersPin;
            MaximumNumberOfSecurityTokens = identitySettings.MaximumNumberOfSecurityTokens;
            HighAffinity = identitySettings.HighAffinity;
            PUKRecovery = identitySettings.PUKRecovery;
            MfaAuthorizeUnblock = identitySettings.MfaAuthorizeUnblock;
            IdAuthorizeUnblock = identitySettings.IdAuthorizeUnblock;
        }

        public void SetAvailableSecurityTokenTypes(List<string> securityTokenTypes)
        {
            ArgumentNullException.ThrowIfNull(securityTokenTypes);

            // Stored as JSON text, for example ["A","B"] becomes the string ["A","B"], and an
            // empty list becomes "[]".
            AvailableSecurityTokenTypes = JsonSerializer.Serialize(securityTokenTypes);
        }

        public List<string> GetAvailableSecurityTokenTypes()
        {
            // Null, empty or whitespace text gives an empty list. Stored JSON null deserializes to
            // null and also gives an empty list, while malformed text makes Deserialize throw
            // JsonException.
            if (string.IsNullOrWhiteSpace(AvailableSecurityTokenTypes))
            {
                return [];
            }

            return JsonSerializer.Deserialize<List<string>>(AvailableSecurityTokenTypes) ?? [];
        }

        public List<string> GetOfferedSecurityTokenTypes(bool offerHidCrescendo)
        {
            // Reads the stored list and returns what SmartCardTypes.FilterToOfferedSecurityTokens
            // makes of it for the given flag.
            return SmartCardTypes.FilterToOfferedSecurityTokens(GetAvailableSecurityTokenTypes(), offerHidCrescendo);
        }
    }
}
