/*
 * Validation helpers for identity, alternative account, PIN, country, Wi-Fi, MDM, network profile,
 * certificate, IP address and version input. Each returns at the first failing rule, with an
 * APIResultModel carrying a success flag and a message. The version checks throw
 * UserErrorInformationException instead. Many validators also normalize the object they check in
 * place: they trim, change case or replace lists, and the network profile check can fill in a Find
 * My IP password. Callers should therefore keep using the same instances after a successful call.
 * ValidateIdentitySettings and ValidateNetworkProfile are the entry points that chain most of the
 * other methods in a fixed order.
 */
using SSHManWeb.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SSHManWeb.Shared.Services
{
    public static partial class ObjectValidationService
    {
        /// <summary>
        /// Compares case-insensitively in both directions, so it is a clash when either affix
        /// contains the other. For example, "adm" against "ADMIN" fails because "ADMIN" contains
        /// "adm". The loop stops at the first clash and succeeds on an empty list. The list must
        /// not hold altAccountAffix itself, since a string always contains itself.
        /// </summary>
        private static APIResultModel ValidateAltAccountAffixIsDistinct(string altAccountAffix, List<string> otherAltAccountAffixes)
        {
            foreach (string otherAffix in otherAltAccountAffixes)
            {
                if (altAccountAffix.Contains(otherAffix, StringComparison.OrdinalIgnoreCase) ||
                    otherAffix.Contains(altAccountAffix, StringComparison.OrdinalIgnoreCase))
                {
                    return new APIResultModel(false, "Error [E2485]: The alternative accounts " + otherAffix + " and " + altAccountAffix + " overlap, so one account could match both. Use a prefix or suffix that is not part of another");
                }
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// hasAltAccounts only demands that at least one alternative account exists. When it is
        /// false, the AltAccounts list is not examined at all.
        /// </summary>
        public static APIResultModel ValidateIdentityDomainSelections(IdentityDomainDetails identityDomain, bool hasAltAccounts)
        {
            if (identityDomain == null)
            {
                return new APIResultModel(false, "Error [E668]: Identity domain is null");
            }
            if (hasAltAccounts && identityDomain.AltAccounts.Count == 0)
            {
                return new APIResultModel(false, "Error [E670]: Please set up the alternative account, or answer No to alternative accounts");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Validates and normalizes in place. Each field is written back before its own check runs,
        /// so a failing result can still leave earlier fields trimmed or lowercased.
        /// </summary>
        public static APIResultModel ValidateIdentityAltAccountDetails(IdentityAltAccountDetails altAccount)
        {
            if (altAccount == null)
            {
                return new APIResultModel(false, "Error [E637]: Alternative account is null");
            }
            if (!FormatCheckerService.IsGuid(altAccount.AltDomainID))
            {
                return new APIResultModel(false, "Error [E640]: Alternative account ID is invalid");
            }

            // Null is coalesced to empty so that the length checks below and
            // IsValidAltAccountAlias never see null. After trimming, exactly one of prefix and
            // suffix must be non-empty.
            altAccount.AliasPrefix = (altAccount.AliasPrefix ?? string.Empty).Trim();
            altAccount.AliasSuffix = (altAccount.AliasSuffix ?? string.Empty).Trim();
            if (altAccount.AliasPrefix.Length == 0 && altAccount.AliasSuffix.Length == 0)
            {
                return new APIResultModel(false, "Error [E639]: Please enter the prefix or suffix of the alternative account");
            }
            if (altAccount.AliasPrefix.Length > 0 && altAccount.AliasSuffix.Length > 0)
            {
                return new APIResultModel(false, "Error [E692]: An alternative account has either a prefix or a suffix, not both");
            }
            // Both values are passed, and the empty one passes trivially because it has no
            // characters and a length of zero. For example, prefix "adm-" with an empty suffix is
            // accepted.
            if (!IsValidAltAccountAlias(altAccount.AliasPrefix) || !IsValidAltAccountAlias(altAccount.AliasSuffix))
            {
                return new APIResultModel(false, "Error [E611]: An alternative account prefix or suffix can only contain letters, numbers, dots, hyphens and underscores");
            }

            // Trimmed and lowercased before the domain name check, so " Contoso.COM " is stored
            // and checked as "contoso.com".
            altAccount.PrimaryDomainEnding = (altAccount.PrimaryDomainEnding ?? string.Empty).Trim().ToLowerInvariant();
            altAccount.AltAccountDomainEnding = (altAccount.AltAccountDomainEnding ?? string.Empty).Trim().ToLowerInvariant();
            if (altAccount.PrimaryDomainEnding.Length == 0 || altAccount.AltAccountDomainEnding.Length == 0)
            {
                return new APIResultModel(false, "Error [E2481]: Please choose the domain ending of the primary account and of the alternative account");
            }
            if (!FormatCheckerService.IsDomainName(altAccount.PrimaryDomainEnding) || !FormatCheckerService.IsDomainName(altAccount.AltAccountDomainEnding))
            {
                return new APIResultModel(false, "Error [E2482]: An alternative account's domain endings must be valid domain names, for example contoso.com");
            }

            altAccount.Nickname = (altAccount.Nickname ?? string.Empty).Trim();
            // The 128-character cap is measured after trimming, so surrounding whitespace does not
            // count toward it.
            if (altAccount.Nickname.Length > 128)
            {
                return new APIResultModel(false, "Error [E2406]: An alternative account nickname can be at most " + 128 + " characters");
            }
            // At least one of the two credential flags on the alternative account itself must be
            // set. The domain-level flags are checked against these later, in
            // ValidateIdentityAltAccountMethods.
            if (!altAccount.SmartCardEnabled && !altAccount.FIDO2KeyEnabled)
            {
                return new APIResultModel(false, "Error [E2407]: Please allow smart card or FIDO2 onboarding for each alternative account");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Allows only ASCII letters, ASCII digits, dot, hyphen and underscore, so a non-ASCII
        /// letter such as 'é' is rejected. The length is capped by the
        /// MaximumSupportContactPhoneLength constant.
        /// </summary>
        private static bool IsValidAltAccountAlias(string alias)
        {
            if (alias.Length > MaximumSupportContactPhoneLength)
            {
                return false;
            }
            foreach (char character in alias)
            {
                if (!char.IsAsciiLetterOrDigit(character) && character != '.' && character != '-' && character != '_')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The presence checks come first because the later steps iterate these collections. The
        /// PIN helpers call ArgumentNullException.ThrowIfNull, so a missing list would throw
        /// instead of producing a result.
        /// </summary>
        public static APIResultModel ValidateIdentitySettings(IdentitySettings identitySettings)
        {
            if (identitySettings == null)
            {
                return new APIResultModel(false, "Error [E2132]: Identity settings are null");
            }
            if (!FormatCheckerService.IsGuid(identitySettings.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E2133]: Invalid subscription ID");
            }
            if (identitySettings.AvailableSecurityTokenTypes == null)
            {
                return new APIResultModel(false, "Error [E2134]: Security key types are missing");
            }
            if (identitySettings.IdentityUsers == null)
            {
                return new APIResultModel(false, "Error [E2135]: The users allowed to use passwordless are missing");
            }
            if (identitySettings.PinRules == null)
            {
                return new APIResultModel(false, "Error [E2136]: PIN rules are missing");
            }
            if (identitySettings.PinRules.BlockedPins == null)
            {
                return new APIResultModel(false, "Error [E2137]: Blocked PINs are missing");
            }
            if (identitySettings.AllowedCountryCodes == null)
            {
                return new APIResultModel(false, "Error [E1496]: Allowed countries are missing");
            }

            // Runs after the null checks and before every sub-validator, so the checks below see
            // the selections as NormalizeSelections leaves them.
            identitySettings.NormalizeSelections();

            APIResultModel credentialTypesResult = ValidateIdentitySecurityTokenTypes(identitySettings.AvailableSecurityTokenTypes);
            if (!credentialTypesResult.Success)
            {
                return credentialTypesResult;
            }
            APIResultModel usersResult = ValidateIdentityAudience(identitySettings.AssignToAllLicensedUsers, identitySettings.IdentityUsers);
            if (!usersResult.Success)
            {
                return usersResult;
            }
            // The domain details are checked before the alternative account method check, which
            // walks identityDomain.AltAccounts and reads the domain's flags.
            APIResultModel domainResult = ValidateIdentityDomainDetails(identitySettings.Domain, true);
            if (!domainResult.Success)
            {
                return domainResult;
            }
            APIResultModel altAccountsResult = ValidateIdentityAltAccountMethods(identitySettings.Domain);
            if (!altAccountsResult.Success)
            {
                return altAccountsResult;
            }
            APIResultModel pinResult = ValidateIdentityPinRules(identitySettings);
            if (!pinResult.Success)
            {
                return pinResult;
            }
            // Inclusive range, so 1 through 8 pass while 0 and 9 fail.
            if (identitySettings.MaximumNumberOfSecurityTokens < 1 || identitySettings.MaximumNumberOfSecurityTokens > 8)
            {
                return new APIResultModel(false, "Error [E1507]: A user can hold between " + 1 + " and " + 8 + " security keys");
            }
            // The country check is the last step, and its result becomes the overall result. On
            // success it replaces AllowedCountryCodes with the normalized list.
            return ValidateIdentityAllowedCountries(identitySettings);
        }

        /// <summary>
        /// Combines each alternative account's own flags with the domain's flags through
        /// IdentityAuthTypeService. The first account that lacks an onboarding method or a
        /// credential stops the loop.
        /// </summary>
        private static APIResultModel ValidateIdentityAltAccountMethods(IdentityDomainDetails identityDomain)
        {
            foreach (IdentityAltAccountDetails altAccount in identityDomain.AltAccounts)
            {
                // The alias is built around the literal "{username}" placeholder and is only used
                // to name the failing account in the error messages.
                string alias = IdentityAliasService.BuildAltAlias("{username}", altAccount.AliasPrefix, altAccount.AliasSuffix);
                if (!IdentityAuthTypeService.AltAccountHasOnboardingMethod(altAccount.MFAExistingDomain, altAccount.GovID, identityDomain.MFAExistingDomain, identityDomain.GovID, identityDomain.ITDeskBootstrap))
                {
                    return new APIResultModel(false, "Error [E2408]: Please allow at least one bootstrapping credential for the alternative account " + alias);
                }
                if (!IdentityAuthTypeService.AltAccountHasCredential(altAccount.SmartCardEnabled, altAccount.FIDO2KeyEnabled, identityDomain.SmartCardEnabled, identityDomain.FIDO2KeyEnabled))
                {
                    return new APIResultModel(false, "Error [E2441]: This would leave the alternative account " + alias + " with no credential to create. Allow it a credential the domain keeps on the Alternative accounts page first");
                }
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// PinPolicy and TouchPolicy live on the settings, while the other rules live on PinRules.
        /// Retries must be within 1–8 and the minimum length within 6–8, both inclusive. After the
        /// range checks, the character rules are checked against the token types, and finally the
        /// blocked PIN list is normalized.
        /// </summary>
        private static APIResultModel ValidateIdentityPinRules(IdentitySettings identitySettings)
        {
            ShieldPinPolicy pinRules = identitySettings.PinRules;
            if (!AppConstants.ValidSecurityTokenPinPolicies.Contains(identitySettings.PinPolicy))
            {
                return new APIResultModel(false, "Error [E1497]: Invalid PIN policy");
            }
            if (!AppConstants.ValidSecurityTokenTouchPolicies.Contains(identitySettings.TouchPolicy))
            {
                return new APIResultModel(false, "Error [E1498]: Invalid touch policy");
            }
            if (pinRules.PinRetries < 1 || pinRules.PinRetries > 8)
            {
                return new APIResultModel(false, "Error [E1499]: PIN retries must be between " + 1 + " and " + 8);
            }
            if (pinRules.MinPinLength < 6 || pinRules.MinPinLength > 8)
            {
                return new APIResultModel(false, "Error [E1500]: The minimum PIN length must be between " + 6 + " and " + 8);
            }
            // At least one character class must be required, otherwise no PIN could satisfy the
            // rules.
            if (!pinRules.NumbersPin && !pinRules.LowerCasePin && !pinRules.UpperCasePin && !pinRules.SpecialCharactersPin)
            {
                return new APIResultModel(false, "Error [E1501]: Please select at least one kind of character PINs must contain");
            }
            APIResultModel pinCharactersResult = ValidateIdentityPinCharacters(identitySettings.AvailableSecurityTokenTypes, pinRules.UpperCasePin, pinRules.LowerCasePin, pinRules.SpecialCharactersPin);
            if (!pinCharactersResult.Success)
            {
                return pinCharactersResult;
            }
            return ValidateIdentityBlockedPins(pinRules.BlockedPins);
        }

        /// <summary>
        /// When only numbers are required, nothing can conflict, so it succeeds at once. Otherwise
        /// the first selected token type found in SmartCardTypes.ShieldNumericPinSecurityTokens
        /// fails, and the message names it. For example, if the second of two selected types is in
        /// that set and upper case letters are required, the error names that second type.
        /// </summary>
        public static APIResultModel ValidateIdentityPinCharacters(List<string> securityTokenTypes, bool upperCasePin, bool lowerCasePin, bool specialCharactersPin)
        {
            ArgumentNullException.ThrowIfNull(securityTokenTypes);
            if (!upperCasePin && !lowerCasePin && !specialCharactersPin)
            {
                return new APIResultModel(true, "Success");
            }
            // List.Find uses the set's Contains as its predicate and returns null when no selected
            // type is numeric-only.
            string numericTokenType = securityTokenTypes.Find(SmartCardTypes.ShieldNumericPinSecurityTokens.Contains);
            if (numericTokenType != null)
            {
                return new APIResultModel(false, "Error [E1502]: " + numericTokenType + " PINs can only contain numbers, stop requiring letters and special characters or remove it from the security key types");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// The cap of 1000 is counted before trimming and includes entries that would later fail.
        /// Each entry is trimmed, then rejected if it is empty, longer than 63 characters or a
        /// duplicate. Duplicates are compared after trimming and ignoring case, so " 1234" and
        /// "1234 " clash, as do "abc" and "ABC".
        /// </summary>
        public static APIResultModel ValidateIdentityBlockedPins(List<string> blockedPins)
        {
            ArgumentNullException.ThrowIfNull(blockedPins);
            if (blockedPins.Count > 1000)
            {
                return new APIResultModel(false, "Error [E1503]: A profile can block at most " + 1000 + " PINs");
            }
            List<string> blockedPinsTrimmed = new List<string>();
            HashSet<string> knownPins = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string blockedPin in blockedPins)
            {
                string trimmed = (blockedPin ?? string.Empty).Trim();
                if (trimmed.Length == 0)
                {
                    return new APIResultModel(false, "Error [E1504]: A blocked PIN cannot be empty");
                }
                if (trimmed.Length > 63)
                {
                    return new APIResultModel(false, "Error [E1505]: A blocked PIN can be at most " + 63 + " characters");
                }
                if (!knownPins.Add(trimmed))
                {
                    return new APIResultModel(false, "Error [E1506]: This PIN has already been blocked");
                }
                blockedPinsTrimmed.Add(trimmed);
            }
            // The caller's list instance is rewritten only after every entry has passed, so a
            // failure leaves it untouched. On success the list holds the trimmed values, and the
            // caller sees them through PinRules.BlockedPins.
            blockedPins.Clear();
            blockedPins.AddRange(blockedPinsTrimmed);
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Each code is trimmed and uppercased, so " us" becomes "US", and it must be a key of
        /// IdentityCountries.NamesByCode. Duplicates are detected after normalization. The property
        /// is replaced only when every code passes.
        /// </summary>
        private static APIResultModel ValidateIdentityAllowedCountries(IdentitySettings identitySettings)
        {
            List<string> normalizedCodes = new List<string>();
            foreach (string code in identitySettings.AllowedCountryCodes)
            {
                string normalized = (code ?? string.Empty).Trim().ToUpperInvariant();
                if (!IdentityCountries.NamesByCode.ContainsKey(normalized))
                {
                    return new APIResultModel(false, "Error [E1508]: Unknown country");
                }
                if (normalizedCodes.Contains(normalized))
                {
                    return new APIResultModel(false, "Error [E1509]: This country has already been added");
                }
                normalizedCodes.Add(normalized);
            }
            identitySettings.AllowedCountryCodes = normalizedCodes;
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Checks run in order: request present, SubjectAltNames non-null, policy ID a GUID, SSID
        /// non-blank, then the auth method and security type in the RadiusConstants option lists.
        /// The SubjectAltNames entries themselves are not checked here, only that the list exists.
        /// </summary>
        public static APIResultModel ValidateShieldGenerateWifiProfileRequest(ShieldGenerateWifiProfileRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(false, "A Wi-Fi profile request is required");
            }
            if (request.SubjectAltNames == null)
            {
                return new APIResultModel(false, "Subject alternative names must be an array (use an empty array if none)");
            }
            if (!FormatCheckerService.IsGuid(request.PolicyID))
            {
                return new APIResultModel(false, "Invalid network policy ID");
            }
            if (string.IsNullOrWhiteSpace(request.Ssid))
            {
                return new APIResultModel(false, "Please enter the Wi-Fi network name (SSID)");
            }
            if (!RadiusConstants.EAPOptions.Contains(request.AuthMethod))
            {
                return new APIResultModel(false, "Please select a valid authentication method");
            }
            if (!RadiusConstants.WifiSecurityOptions.Contains(request.SecurityType))
            {
                return new APIResultModel(false, "Please select a valid Wi-Fi encryption type");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// A null list means nothing was submitted and counts as success. Each entry is validated
        /// before its key is recorded, so a null entry is reported as E267 before MDMKey is read.
        /// Keys are compared ordinally, so keys differing only in case count as distinct.
        /// </summary>
        public static APIResultModel ValidateShieldMDMSelections(List<MDMShieldModel> selectedMDMs)
        {
            if (selectedMDMs == null)
            {
                return new APIResultModel(true, "Success");
            }
            HashSet<string> submittedKeys = new HashSet<string>(StringComparer.Ordinal);
            foreach (MDMShieldModel mdm in selectedMDMs)
            {
                APIResultModel mdmResult = ValidateShieldMDMSelection(mdm);
                if (!mdmResult.Success)
                {
                    return mdmResult;
                }
                if (!submittedKeys.Add(mdm.MDMKey))
                {
                    return new APIResultModel(false, "Error [E266]: The same MDM was selected more than once");
                }
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Unknown keys are rejected before anything else. ApplyDefinition runs before the Needs
        /// flags are read, so the checks below see the object as updated from the known definition.
        /// An unselected MDM returns success without any URL or credential checks.
        /// </summary>
        public static APIResultModel ValidateShieldMDMSelection(MDMShieldModel mdm)
        {
            if (mdm == null)
            {
                return new APIResultModel(false, "Error [E267]: MDM selection is null");
            }
            MDMShieldModel definition = AppConstants.FindShieldMDMDefinition(mdm.MDMKey);
            if (definition == null)
            {
                return new APIResultModel(false, "Error [E268]: Unknown MDM");
            }

            mdm.ApplyDefinition(definition);

            if (!mdm.MDMSelected)
            {
                return new APIResultModel(true, "Success");
            }
            // A provider URL is required when the MDM needs one and rejected when it does not,
            // with whitespace treated as absent.
            if (mdm.MDMNeedsProviderURL)
            {
                APIResultModel providerResult = ValidateMDMProviderURL(mdm.MDMProviderURL);
                if (!providerResult.Success)
                {
                    return providerResult;
                }
            }
            else if (!string.IsNullOrWhiteSpace(mdm.MDMProviderURL))
            {
                return new APIResultModel(false, "Error [E269]: This MDM does not take a provider URL");
            }
            // When credentials are needed, the client ID is required and at most 512 characters.
            // The secret may be empty but is also capped at 512. When they are not needed, any
            // non-blank ID or secret is rejected.
            if (mdm.MDMNeedsCredentials)
            {
                if (string.IsNullOrWhiteSpace(mdm.MDMUsername))
                {
                    return new APIResultModel(false, "Error [E270]: The MDM client ID is required");
                }
                if (mdm.MDMUsername.Length > 512)
                {
                    return new APIResultModel(false, "Error [E271]: The MDM client ID is too long");
                }
                if (!string.IsNullOrEmpty(mdm.MDMPassword) && mdm.MDMPassword.Length > 512)
                {
                    return new APIResultModel(false, "Error [E272]: The MDM client secret is too long");
                }
            }
            else if (!string.IsNullOrWhiteSpace(mdm.MDMUsername) || !string.IsNullOrWhiteSpace(mdm.MDMPassword))
            {
                return new APIResultModel(false, "Error [E273]: This MDM does not take credentials");
            }
            return new APIResultModel(true, "Success");
        }

        private static APIResultModel ValidateMDMProviderURL(string providerURL)
        {
            if (string.IsNullOrWhiteSpace(providerURL))
            {
                return new APIResultModel(false, "Error [E274]: The MDM provider URL is required");
            }
            if (providerURL.Length > 2048)
            {
                return new APIResultModel(false, "Error [E275]: The MDM provider URL is too long");
            }
            if (!Uri.TryCreate(providerURL, UriKind.Absolute, out Uri uri) || uri.Scheme != Uri.UriSchemeHttps)
            {
                return new APIResultModel(false, "Error [E276]: The MDM provider URL must be an https URL");
            }
            if (!string.IsNullOrEmpty(uri.Query) || !string.IsNullOrEmpty(uri.Fragment))
            {
                return new APIResultModel(false, "Error [E277]: The MDM provider URL cannot contain a query string or fragment");
            }
            // Rejects the URL-in-URL trick, such as https://harmless.example@evil.example.
            if (!string.IsNullOrEmpty(uri.UserInfo))
            {
                return new APIResultModel(false, "Error [E278]: The MDM provider URL cannot contain credentials");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// With onboarding true, the certificate authority and server certificate checks are
        /// skipped. With requireSSID false, an empty SSID is accepted. After the RADIUS and RadSec
        /// checks, steps run in this order: access policies, Find My IP password, user assignment,
        /// then Cyretro Connect, whose result is returned.
        /// </summary>
        public static APIResultModel ValidateNetworkProfile(NetworkProfile networkProfile, bool onboarding, bool requireSSID = true)
        {
            if (networkProfile == null)
            {
                return new APIResultModel(false, "Error [E41]: Network Profile is null");
            }
            if (string.IsNullOrWhiteSpace(networkProfile.PolicyName))
            {
                return new APIResultModel(false, "Error [E42]: Network Profile name is empty");
            }
            if (!FormatCheckerService.IsGuid(networkProfile.PolicyID))
            {
                return new APIResultModel(false, "Error [E43]: Invalid Network Profile ID");
            }
            if (string.IsNullOrWhiteSpace(networkProfile.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E44]: Subscription ID is empty");
            }
            if (requireSSID && string.IsNullOrWhiteSpace(networkProfile.SSID))
            {
                return new APIResultModel(false, "Error [E45]: SSID is empty");
            }
            // Fails only when all four trust sources are absent: no RadSec CAs, no RadSec
            // thumbprints, no classic IP and not discovering, and no trust of the Shield CAs. Any
            // single one is enough.
            if (networkProfile.RadSecCertificateAuthorities.Count == 0 && networkProfile.RadSecCertificateThumbprints.Count == 0 && !networkProfile.HasAClassicIPOrIsDiscovering() && !networkProfile.TrustShieldCertificateAuthoritiesForRadSec)
            {
                return new APIResultModel(false, "Error [E46]: Please add at least one IP address for RADIUS or One CA/Certificate for RadSec to network profile " + networkProfile.PolicyName);
            }
            APIResultModel radsecResult = ValidateRadsecValues(networkProfile, false);
            if (!radsecResult.Success)
            {
                return radsecResult;
            }
            APIResultModel ipAddressesResult = ValidateRADIUSIPAddresses(networkProfile.AllowedIPAddresses);
            if (!ipAddressesResult.Success)
            {
                return ipAddressesResult;
            }
            if (!onboarding)
            {
                APIResultModel certificateAuthoritiesResult = ValidateCertificateAuthorities(networkProfile.AllowedCertificateAuthorities);
                if (!certificateAuthoritiesResult.Success)
                {
                    return certificateAuthoritiesResult;
                }
                APIResultModel serverCAResult = ValidateServerCAModel(networkProfile.ServerCertificate);
                if (!serverCAResult.Success)
                {
                    return serverCAResult;
                }
            }
            // Access policies are validated when multiple VLANs are turned on, or when any
            // policies exist even with that switch off.
            if (networkProfile.MultipleVLANs || networkProfile.AccessPolicies.Count > 0)
            {
                APIResultModel accessPoliciesResult = ValidateAccessPolicies(networkProfile.AccessPolicies, string.Empty);
                if (!accessPoliciesResult.Success)
                {
                    return accessPoliciesResult;
                }
            }
            // A 16-character password is generated only when Find My IP is enabled and has no
            // password, so an existing one is kept. This runs before the assignment check, so a
            // failing result can still leave the generated password on the profile.
            if (networkProfile.FindMyIP.Enabled && string.IsNullOrWhiteSpace(networkProfile.FindMyIP.Password))
            {
                networkProfile.FindMyIP.Password = PasswordGenerator.GenerateSecurePassword(16, false);
            }

            // Either the all-licensed-users switch or at least one assigned entry must be present.
            if (networkProfile.AssignToAllLicensedUsers == false && networkProfile.AssignedUsers.Count == 0)
            {
                return new APIResultModel(false, "Error: Please assign at least one group or enable assignment to all licensed users");
            }
            return ValidateCyretroConnect(networkProfile);
        }

        /// <summary>
        /// Throws UserErrorInformationException rather than returning a result, and returns the
        /// parsed version on success. Version.TryParse needs two to four numeric components, so
        /// "1.2.3" parses and "1" does not. The blank check runs before the three membership
        /// checks, which run in the order platform, architecture, install source.
        /// </summary>
        public static Version ValidateVersionRequest(string version, string installSource, string platform, string architecture)
        {
            bool validResult = Version.TryParse(version, out Version? requestedVersion);
            if (requestedVersion == null || validResult == false)
            {
                throw new UserErrorInformationException("Invalid version format");
            }

            if (string.IsNullOrWhiteSpace(installSource) || string.IsNullOrWhiteSpace(platform) || string.IsNullOrWhiteSpace(architecture))
            {
                throw new UserErrorInformationException("Invalid install source, platform, or architecture");
            }

            if (!AppConstants.OperatingSystems.Contains(platform))
            {
                throw new UserErrorInformationException("Invalid platform");
            }

            if (!AppConstants.Architectures.Contains(architecture))
            {
                throw new UserErrorInformationException("Invalid architecture");
            }

            if (!AppConstants.InstallSources.Contains(installSource))
            {
                throw new UserErrorInformationException("Invalid install sources");
            }

            return requestedVersion;
        }

        /// <summary>
        /// Runs every base check first, then allows the networking-only edition only when platform
        /// equals "Windows" by an exact, case-sensitive string comparison.
        /// </summary>
        public static Version ValidateVersionRequest(string version, string installSource, string platform, string architecture, bool networkingOnly)
        {
            Version requestedVersion = ValidateVersionRequest(version, installSource, platform, architecture);
            if (networkingOnly && platform != "Windows")
            {
                throw new UserErrorInformationException("The networking only edition is only available on Windows");
            }
            return requestedVersion;
        }

        /// <summary>
        /// Whitespace-only text is treated as empty. The length is measured after trimming, so 500
        /// characters wrapped in spaces still pass.
        /// </summary>
        public static APIResultModel ValidateClientAdminMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return new APIResultModel(false, "Error [E2111]: The message cannot be empty");
            }
            if (message.Trim().Length > 500)
            {
                return new APIResultModel(false, "Error [E2112]: The message cannot be longer than " + 500 + " characters");
            }
            return new APIResultModel(true, "Success");
        }
        /// <summary>
        /// A disabled Cyretro Connect succeeds without further checks. When enabled, it needs the
        /// all-licensed-users switch or at least one user. The VLAN is optional, and a blank value
        /// skips the regex.
        /// </summary>
        public static APIResultModel ValidateCyretroConnect(NetworkProfile networkProfile)
        {
            if (networkProfile.CyretroConnectEnabled == false)
            {
                return new APIResultModel(true);
            }
            if (networkProfile.CyretroConnectAssignToAllLicensedUsers == false && networkProfile.CyretroConnectUsers.Count == 0)
            {
                return new APIResultModel(false, "Error [E361]: Please assign at least one group to Cyretro Connect or enable assignment to all licensed users");
            }
            if (!string.IsNullOrWhiteSpace(networkProfile.CyretroConnectSpecificVLAN) && !CyretroConnectVLANRegex().IsMatch(networkProfile.CyretroConnectSpecificVLAN))
            {
                return new APIResultModel(false, "Error [E362]: The Cyretro Connect VLAN may only contain letters, numbers and hyphens, and must start with a letter or a number");
            }
            return new APIResultModel(true);
        }

        /// <summary>
        /// Returns the first failing authority's result, and succeeds on an empty list.
        /// </summary>
        public static APIResultModel ValidateCertificateAuthorities(List<AllowedCertificateAuthoritiesModel> certificateAuthorities)
        {
            foreach (AllowedCertificateAuthoritiesModel certificateAuthority in certificateAuthorities)
            {
                APIResultModel validateCertificateAuthorityResult = ValidateCertificateAuthority(certificateAuthority);
                if (!validateCertificateAuthorityResult.Success)
                {
                    return validateCertificateAuthorityResult;
                }
            }
            return new APIResultModel(true, "Success");
        }

        public static APIResultModel ValidateServerCAModel(ServerCAModel serverCA)
        {
            if (serverCA == null)
            {
                return new APIResultModel(false, "Error: Server CA is null");
            }
            if (serverCA.AutoGenerated)
            {
                return new APIResultModel(true);
            }
            APIResultModel validateCertificateResult = ValidateCertificate(serverCA.CertificatePEM);
            if (!validateCertificateResult.Success)
            {
                return validateCertificateResult;
            }
            validateCertificateResult = ValidateCertificate(serverCA.RootCACertificatePEM);
            if (!validateCertificateResult.Success)
            {
                return validateCertificateResult;
            }
            if (serverCA.EZCAEnabled)
            {
                if (!FormatCheckerService.IsGuid(serverCA.EZCACAID))
                {
                    return new APIResultModel(false, "Error: EZCA ID is empty");
                }
                if (string.IsNullOrWhiteSpace(serverCA.EZCAInstanceForCertificate))
                {
                    return new APIResultModel(false, "Error: EZCA Instance is empty");
                }
                if (!Uri.TryCreate(serverCA.EZCAInstanceForCertificate, UriKind.Absolute, out Uri? ezcaInstanceUri) ||
                    ezcaInstanceUri.Scheme != Uri.UriSchemeHttps)
                {
                    return new APIResultModel(false, "Error [E1620]: The EZCA instance must be an https URL");
                }
                if (!FormatCheckerService.IsGuid(serverCA.EZCATemplateID))
                {
                    return new APIResultModel(false, "Error: EZCA Template ID is empty");
                }
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Each entry is validated before its address is recorded, so a null or malformed entry
        /// reports its own error first. Duplicates are detected on the IPv6-normalized string, so
        /// two spellings that normalize to the same text clash. Those strings are compared with the
        /// set's default ordinal comparer.
        /// </summary>
        public static APIResultModel ValidateRADIUSIPAddresses(List<AllowedIPAddressModel> ipAddresses)
        {
            HashSet<string> knownRadiusClients = new HashSet<string>();
            foreach (AllowedIPAddressModel ipAddress in ipAddresses)
            {
                APIResultModel validateIPAddressResult = ValidateIPAddress(ipAddress);
                if (!validateIPAddressResult.Success)
                {
                    return validateIPAddressResult;
                }
                if (!knownRadiusClients.Add(ipAddress.IPv6NormalizedClientAddressString()))
                {
                    return new APIResultModel(false, "Error [E1659]: IP address " + ipAddress.ClientIPAddress + " is listed more than once");
                }
            }
            return new APIResultModel(true, "Success");
        }
        /// <summary>
        /// The address must be present and parse as an IP address, and the shared secret must be
        /// non-blank. The friendly name is optional and at most 128 characters when given.
        /// </summary>
        public static APIResultModel ValidateIPAddress(AllowedIPAddressModel ipAddress)
        {
            if (ipAddress == null)
            {
                return new APIResultModel(false, "Error: IP Address is null");
            }
            if (string.IsNullOrWhiteSpace(ipAddress.ClientIPAddress))
            {
                return new APIResultModel(false, "Error: IP Address is empty");
            }
            if (IsIPAddress(ipAddress.ClientIPAddress) == false)
            {
                return new APIResultModel(false, "Error: Invalid IP Address: " + ipAddress.ClientIPAddress);
            }
            if (string.IsNullOrWhiteSpace(ipAddress.SharedSecret))
            {
                return new APIResultModel(false, "Error: Shared Secret is empty");
            }
            // The secret limit counts UTF-8 bytes, not characters. For example, 370 copies of 'é'
            // take 740 bytes and fail, while 739 ASCII characters pass.
            if (Encoding.UTF8.GetByteCount(ipAddress.SharedSecret) > 739)
            {
                return new APIResultModel(false, "Error [E1662]: Shared Secret is too long");
            }
            if (string.IsNullOrWhiteSpace(ipAddress.FriendlyName) == false)
            {
                if (ipAddress.FriendlyName.Length > 128)
                {
                    return new APIResultModel(false, "Error: Friendly Name is too long");
                }
            }
            return new APIResultModel(true, "Success");
        }
        /// <summary>
        /// Returns success with no message when the generated MAC address regex matches, and a
        /// plain message without an error code otherwise.
        /// </summary>
        public static APIResultModel ValidateMacAddress(string macAddress)
        {
            if (!MacAddressFormatRegex().IsMatch(macAddress))
            {
                return new APIResultModel(false, "Invalid MAC address entered");
            }
            return new APIResultModel(true);
        }
    }
}
