/*
 * Holds the state of a multi-step onboarding wizard for an identity subscription and builds that
 * state from stored database records. The fullest constructor copies the parent record, at most
 * one home domain and the user list, then derives NextStepToComplete from the same records. Wizard
 * steps 2, 3 and 4 each own a fixed group of fields. GetStepSettings serializes a step's group for
 * HasSameStepSettings, and RestoreStepSettings copies the same group back from a saved instance.
 * The home domain is read as the first entry of IdentityDomains, and EnsureHomeDomain creates it
 * when the list is empty.
 */
using SSHManWeb.Shared.Services;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class IdentityOnboardingDetails : IExternalCAOnboardingModel
    {
        /// <summary>
        /// Each JsonPropertyName pins the JSON key to a fixed string, so renaming a C# property
        /// leaves the wire format unchanged unless the attribute string is changed as well.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        /// <summary>
        /// Each new instance starts with a fresh random GUID, including one created by the JSON
        /// constructor before its properties are filled; a ProfileID in the JSON, or the one set by
        /// the database constructor, replaces it.
        /// </summary>
        [JsonPropertyName("ProfileID")]
        public string ProfileID { get; set; } = Guid.NewGuid().ToString();

        [JsonPropertyName("Finalized")]
        public bool Finalized { get; set; } = false;

        /// <summary>
        /// GetNextStepToComplete returns step numbers from 2 to 6, and a fresh instance starts at
        /// 2.
        /// </summary>
        [JsonPropertyName("NextStepToComplete")]
        public int NextStepToComplete { get; set; } = 2;

        [JsonPropertyName("AvailableSecurityTokenTypes")]
        public List<string> AvailableSecurityTokenTypes { get; set; } = new List<string>();
        
        [JsonPropertyName("UsingCertificateBasedAuth")]
        public bool UsingCertificateBasedAuth { get; set; } = true;
        
        [JsonPropertyName("KeyMustBeAssignedToUser")]
        public bool KeyMustBeAssignedToUser { get; set; } = false;
        
        [JsonPropertyName("AllowUsersToBYOK")]
        public bool AllowUsersToBYOK { get; set; } = true;

        [JsonPropertyName("AssignToAllLicensedUsers")]
        public bool AssignToAllLicensedUsers { get; set; } = true;

        [JsonPropertyName("IdentityUsers")]
        public List<AADObjectModel> IdentityUsers { get; set; } = new List<AADObjectModel>();

        [JsonPropertyName("SupportsMacOS")]
        public bool SupportsMacOS { get; set; } = true;

        [JsonPropertyName("UseSamePrivateKeyForSecondary")]
        public bool UseSamePrivateKeyForSecondary { get; set; } = true;

        [JsonPropertyName("OnPremInfra")]
        public bool OnPremInfra { get; set; } = true;

        [JsonPropertyName("ExistingADCS")]
        public bool ExistingADCS { get; set; } = false;

        [JsonPropertyName("ExternalRootCA")]
        public bool ExternalRootCA { get; set; } = false;

        // The ID that corresponds to the issuer of the Intermediary CA.
        [JsonPropertyName("IssuingCAID")]
        public string IssuingCAID { get; set; } = string.Empty;

        [JsonPropertyName("CSR")]
        public string CSR { get; set; } = string.Empty;

        [JsonPropertyName("ParentPEM")]
        public string ParentPEM { get; set; } = string.Empty;

        [JsonPropertyName("IssuingPEM")]
        public string IssuingPEM { get; set; } = string.Empty;
        
        [JsonPropertyName("IdentityDomains")]
        public List<IdentityDomainDetails> IdentityDomains { get; set; } = new List<IdentityDomainDetails>();

        [JsonPropertyName("CyretroConnectDownloadURL")]
        public string CyretroConnectDownloadURL { get; set; } = string.Empty;

        [JsonPropertyName("OfferedSecurityTokenTypes")]
        public List<string> OfferedSecurityTokenTypes { get; set; } = new List<string>();

        #region Identity Onboarding Check  

        [JsonPropertyName("SuggestedDomainName")]
        public string SuggestedDomainName { get; set; } = string.Empty;
       
        [JsonPropertyName("IdentityClaimStatus")]
        public ShieldIdentityTenantClaimStatus IdentityClaimStatus { get; set; } = new ShieldIdentityTenantClaimStatus();

        #endregion

        /// <summary>
        /// These three flags have no initializer and no constructor sets them, so they stay false
        /// unless the caller or the JSON sets them; UsesNetworkingRootCA reads all three.
        /// </summary>
        [JsonPropertyName("NetworkingHasEZCARootCA")]
        public bool NetworkingHasEZCARootCA { get; set; }

        [JsonPropertyName("NetworkingRootSettled")]
        public bool NetworkingRootSettled { get; set; }

        [JsonPropertyName("FollowsNetworkingEnvironment")]
        public bool FollowsNetworkingEnvironment { get; set; }

        /// <summary>
        /// System.Text.Json builds instances through this constructor, so any property missing from
        /// the JSON keeps its initializer default, such as NextStepToComplete 2 and
        /// UsingCertificateBasedAuth true.
        /// </summary>
        [JsonConstructor]
        public IdentityOnboardingDetails()
        {
        }

        public IdentityOnboardingDetails(string subscriptionID)
        {
            SubscriptionID = subscriptionID;
        }

        public IdentityOnboardingDetails(string subscriptionID, string tenantID) : this(subscriptionID)
        {
            TenantID = tenantID;
        }

        /// <summary>
        /// Passes a null domain and empty lists, so IdentityDomains ends up empty and
        /// NextStepToComplete is 6 if setup is finished and 2 otherwise.
        /// </summary>
        public IdentityOnboardingDetails(DBShieldIdentitySubParent dbIdentityParent) : this(dbIdentityParent, null, new List<DBShieldAdditionalDomainEnding>(), new List<DBShieldAltAccount>())
        {
            
        }

        /// <summary>
        /// Adds an empty user list, so IdentityUsers ends up empty whatever users exist for the
        /// parent.
        /// </summary>
        public IdentityOnboardingDetails(DBShieldIdentitySubParent dbIdentityParent, DBShieldIdentityDomain dbDomain, List<DBShieldAdditionalDomainEnding> dbAdditionalDomainEndings, List<DBShieldAltAccount> dbAltAccounts) : this(dbIdentityParent, dbDomain, dbAdditionalDomainEndings, dbAltAccounts, new List<DBShieldIdentityUser>())
        {
            
        }

        public IdentityOnboardingDetails(DBShieldIdentitySubParent dbIdentityParent, DBShieldIdentityDomain dbDomain, List<DBShieldAdditionalDomainEnding> dbAdditionalDomainEndings, List<DBShieldAltAccount> dbAltAccounts, List<DBShieldIdentityUser> dbIdentityUsers)
        {
            TenantID = dbIdentityParent.TenantID;
            SubscriptionID = dbIdentityParent.SubscriptionID;
            ProfileID = dbIdentityParent.ProfileID;
            Finalized = dbIdentityParent.FinishedSetup;
            AvailableSecurityTokenTypes = dbIdentityParent.GetAvailableSecurityTokenTypes();
            UsingCertificateBasedAuth = dbIdentityParent.UsingCertificateBasedAuth;
            KeyMustBeAssignedToUser = dbIdentityParent.KeyMustBeAssignedToUser;
            AllowUsersToBYOK = dbIdentityParent.AllowUsersToBYOK;
            AssignToAllLicensedUsers = dbIdentityParent.AssignToAllLicensedUsers;
            // Each user is rebuilt from only its ObjectID, DisplayName and ObjectType.
            IdentityUsers = dbIdentityUsers.Select(dbIdentityUser => new AADObjectModel(dbIdentityUser.ObjectID, dbIdentityUser.DisplayName, dbIdentityUser.ObjectType)).ToList();
            SupportsMacOS = dbIdentityParent.UsingMacOS;
            UseSamePrivateKeyForSecondary = dbIdentityParent.UseSamePrivateKeyForSecondary;
            OnPremInfra = dbIdentityParent.OnPremInfra;
            ExistingADCS = dbIdentityParent.ExistingADCS;
            ExternalRootCA = dbIdentityParent.ExternalRootCA;
            IssuingCAID = dbIdentityParent.IssuingCAID;
            CSR = dbIdentityParent.PendingCSR;
            ParentPEM = dbIdentityParent.ParentPEMCertificate;
            IssuingPEM = dbIdentityParent.IssuingPEMCertificate;
            // The list is replaced so it holds at most the one domain passed in; a null dbDomain
            // leaves it empty.
            IdentityDomains = new List<IdentityDomainDetails>();
            if (dbDomain is not null)
            {
                IdentityDomains.Add(new IdentityDomainDetails(dbDomain, dbAdditionalDomainEndings, dbAltAccounts));   
            }
            // GetNextStepToComplete reads the database records directly, not the properties set
            // above.
            NextStepToComplete = GetNextStepToComplete(dbIdentityParent, dbDomain);
        }

        /// <summary>
        /// Checks run in order and the first match wins. Example: setup not finished, one token
        /// type, a domain with DomainName "corp", certificate auth with a usable issuing CA; the
        /// checks for 6, 2 and 3 fail, so the result is 5. The same record with a blank DomainName
        /// returns 4.
        /// </summary>
        private static int GetNextStepToComplete(DBShieldIdentitySubParent dbIdentityParent, DBShieldIdentityDomain? dbDomain)
        {
            if (dbIdentityParent.FinishedSetup)
            {
                // A finished setup returns 6 before any other check, even when no domain record
                // was passed.
                return 6;
            }

            // The initial wizard already requires a security token selection.
            if (dbIdentityParent.GetAvailableSecurityTokenTypes().Count == 0 || dbDomain is null)
            {
                return 2;
            }

            // Certificate-backed setups can still have a token profile created
            // before External CA generation completes. Do not skip past that
            // required infrastructure step.
            if (dbIdentityParent.UsingCertificateBasedAuth && !ShieldCAProfileService.HasUsableIssuingCA(dbIdentityParent))
            {
                return 3;
            }

            // Reached only with a non-null dbDomain, because the check above returns 2 for null.
            if (!string.IsNullOrWhiteSpace(dbDomain.DomainName))
            {
                return 5;
            }

            return 4;
        }

        /// <summary>
        /// ExternalRootCA only counts on top of ExistingADCS, so an off ExistingADCS also clears
        /// it; with ExistingADCS on, ExternalRootCA is left as it is.
        /// </summary>
        public void NormalizeInfrastructureSelections()
        {
            if (!ExistingADCS)
            {
                ExternalRootCA = false;
            }
        }

        /// <summary>
        /// Example: following the networking environment with its root flag set, but with
        /// ExternalRootCA true, gives false.
        /// </summary>
        public bool UsesNetworkingRootCA()
        {
            return FollowsNetworkingEnvironment
                && NetworkingHasEZCARootCA
                && !ExternalRootCA;
        }

        /// <summary>
        /// stepNumber picks which field group is copied from savedDetails, using the same numbering
        /// GetStepSettings uses for comparison. Any number other than 2, 3 or 4 copies nothing.
        /// </summary>
        public void RestoreStepSettings(int stepNumber, IdentityOnboardingDetails savedDetails)
        {
            ArgumentNullException.ThrowIfNull(savedDetails);

            switch (stepNumber)
            {
                case 2:
                    CopyFormOneStepSettings(savedDetails);
                    break;
                case 3:
                    CopyFormTwoStepSettings(savedDetails);
                    break;
                case 4:
                    CopyFormThreeStepSettings(savedDetails);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// homeDomain is added only when the list is empty. Otherwise it is ignored and the
        /// existing first entry is returned, so callers must edit the returned object, not the one
        /// they passed.
        /// </summary>
        public IdentityDomainDetails EnsureHomeDomain(IdentityDomainDetails homeDomain)
        {
            ArgumentNullException.ThrowIfNull(homeDomain);

            if (IdentityDomains.Count == 0)
            {
                IdentityDomains.Add(homeDomain);
            }

            return IdentityDomains[0];
        }

        public bool HasSameStepSettings(int stepNumber, IdentityOnboardingDetails other)
        {
            ArgumentNullException.ThrowIfNull(other);
            // Equal means identical JSON strings for the step's field group. For steps other than
            // 2, 3 and 4 the whole object is serialized, so a difference in any property makes the
            // result false.
            return GetStepSettings(stepNumber) == other.GetStepSettings(stepNumber);
        }

        private string GetStepSettings(int stepNumber)
        {
            IdentityDomainDetails? identityDomain = IdentityDomains.FirstOrDefault();

            if (stepNumber == 2)
            {
                // Values go into a positional array, so each field is identified by its index.
                // Token types and user IDs are sorted first, so [B, A] and [A, B] compare equal.
                // Users compare by ObjectId alone, so a changed display name is no difference.
                // With no domain, the three domain slots serialize as null.
                return System.Text.Json.JsonSerializer.Serialize(new List<object?>
                {
                    AvailableSecurityTokenTypes.Order().ToList(),
                    KeyMustBeAssignedToUser,
                    AllowUsersToBYOK,
                    UseSamePrivateKeyForSecondary,
                    AssignToAllLicensedUsers,
                    IdentityUsers.Select(identityUser => identityUser.ObjectId).Order().ToList(),
                    identityDomain?.GovID,
                    identityDomain?.MFAExistingDomain,
                    identityDomain?.ITDeskBootstrap
                });
            }

            if (stepNumber == 3)
            {
                return System.Text.Json.JsonSerializer.Serialize(new List<object?>
                {
                    ExistingADCS,
                    ExternalRootCA
                });
            }

            if (stepNumber == 4)
            {
                // Additional domain endings are sorted ordinally by DomainEnding, but AltAccounts
                // are serialized in list order, so reordering alt accounts counts as a change.
                return System.Text.Json.JsonSerializer.Serialize(new List<object?>
                {
                    identityDomain?.DomainName,
                    identityDomain?.DomainNameEnabled,
                    identityDomain?.AdditionalDomainEndings
                        .OrderBy(domainEnding => domainEnding.DomainEnding, StringComparer.Ordinal)
                        .ToList(),
                    identityDomain?.AllowAllTenantDomains,
                    identityDomain?.AltAccounts
                });
            }

            return System.Text.Json.JsonSerializer.Serialize(this);
        }

        private void CopyFormOneStepSettings(IdentityOnboardingDetails savedDetails)
        {
            // Copies into a new list, so later edits to this instance's token types leave
            // savedDetails untouched.
            AvailableSecurityTokenTypes = new(savedDetails.AvailableSecurityTokenTypes);
            KeyMustBeAssignedToUser = savedDetails.KeyMustBeAssignedToUser;
            AllowUsersToBYOK = savedDetails.AllowUsersToBYOK;
            UseSamePrivateKeyForSecondary = savedDetails.UseSamePrivateKeyForSecondary;
            AssignToAllLicensedUsers = savedDetails.AssignToAllLicensedUsers;
            IdentityUsers = savedDetails.IdentityUsers.Select(identityUser => new AADObjectModel(identityUser)).ToList();
            // GovID, MFAExistingDomain and ITDeskBootstrap also belong to step 2, matching the
            // last three values GetStepSettings(2) compares.
            CopyHomeDomainSettings(savedDetails);
        }

        private void CopyFormTwoStepSettings(IdentityOnboardingDetails savedDetails)
        {
            ExistingADCS = savedDetails.ExistingADCS;
            ExternalRootCA = savedDetails.ExternalRootCA;
        }

        private void CopyFormThreeStepSettings(IdentityOnboardingDetails savedDetails)
        {
            IdentityDomainDetails? savedDomain = savedDetails.IdentityDomains.FirstOrDefault();
            // A saved state with no domain empties this instance's list. That also removes domain
            // fields owned by other steps, because the single home domain holds them all.
            if (savedDomain is null)
            {
                IdentityDomains.Clear();
                return;
            }

            // If no domain exists yet, a default one is added and only this step's fields are
            // copied into it; an existing home domain keeps its other fields.
            IdentityDomainDetails homeDomain = EnsureHomeDomain(new IdentityDomainDetails());
            homeDomain.DomainName = savedDomain.DomainName;
            homeDomain.DomainNameEnabled = savedDomain.DomainNameEnabled;
            homeDomain.AdditionalDomainEndings = savedDomain.AdditionalDomainEndings
                .Select(domainEnding => new IdentityAdditionalDomainEndingDetails(domainEnding))
                .ToList();
            homeDomain.AllowAllTenantDomains = savedDomain.AllowAllTenantDomains;
            // The JSON round trip produces new alt account objects not shared with savedDetails; a
            // null result becomes an empty list.
            homeDomain.AltAccounts = System.Text.Json.JsonSerializer.Deserialize<List<IdentityAltAccountDetails>>(
                System.Text.Json.JsonSerializer.Serialize(savedDomain.AltAccounts)) ?? new List<IdentityAltAccountDetails>();
        }

        /// <summary>
        /// Follows the same null-domain and create-on-demand rules as CopyFormThreeStepSettings,
        /// but copies only the step-2 domain fields.
        /// </summary>
        private void CopyHomeDomainSettings(IdentityOnboardingDetails savedDetails)
        {
            IdentityDomainDetails? savedDomain = savedDetails.IdentityDomains.FirstOrDefault();
            if (savedDomain is null)
            {
                IdentityDomains.Clear();
                return;
            }

            IdentityDomainDetails homeDomain = EnsureHomeDomain(new IdentityDomainDetails());
            homeDomain.GovID = savedDomain.GovID;
            homeDomain.MFAExistingDomain = savedDomain.MFAExistingDomain;
            homeDomain.ITDeskBootstrap = savedDomain.ITDeskBootstrap;
        }
    }
}
