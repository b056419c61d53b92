/*
 * Checks identity, unblock, certificate, FIDO2 and onboarding requests before they are acted on,
 * and returns an APIResultModel for each. Every validator tests its conditions in a fixed order
 * and returns at the first failure, so a caller sees only one coded error even when several fields
 * are wrong. On success each one returns a result with the message "Success". Larger validators
 * are built from smaller ones: onboarding calls the token type, audience, external CA and domain
 * checks, and domain checks call the alternative account checks. Some checks change their input as
 * they go: they lower-case domain names, rewrite the additional endings list and call
 * NormalizeInfrastructureSelections, so callers get a normalized object back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SSHManWeb.Shared.Models;
using static SSHManWeb.Shared.Models.SmartCardTypes;

namespace SSHManWeb.Shared.Services
{
    public static partial class ObjectValidationService
    {
        /// <summary>
        /// Runs the shared unblock options checks first and passes their failure through unchanged,
        /// so a bad identity or serial number is reported before any PUK problem. Only after that
        /// does it check the old and new PUKs. The IsNullOrEmpty guard comes before IsPuk because
        /// IsPuk throws on null.
        /// </summary>
        public static APIResultModel ValidateCompleteUnblockRequest(ShieldCompleteUnblockRequest request, bool requireIDToken = false, bool requireRequesterPin = false)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E900]: Complete unblock request is null");
            }

            APIResultModel baseResult = ValidateGetUnblockOptionsRequest(request, requireIDToken, requireRequesterPin);
            if (!baseResult.Success)
            {
                return baseResult;
            }

            if (string.IsNullOrEmpty(request.OldPuk) || !IsPuk(request.OldPuk))
            {
                return new APIResultModel(success: false, message: "Error [E901]: Invalid old security token PUK");
            }

            if (string.IsNullOrEmpty(request.NewPuk) || !IsPuk(request.NewPuk))
            {
                return new APIResultModel(success: false, message: "Error [E902]: Invalid new security token PUK");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Apart from the null check, this does nothing of its own. All field rules live in
        /// ValidateAttestedUnblockRequest, so the options request and the complete request enforce
        /// the same serial number and attestation limits.
        /// </summary>
        public static APIResultModel ValidateGetUnblockOptionsAttestedRequest(ShieldGetUnblockOptionsAttestedRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E1596]: Attested unblock options request is null");
            }

            return ValidateAttestedUnblockRequest(request);
        }

        /// <summary>
        /// Checks both PUKs before the shared attested checks, which is the reverse of the order in
        /// ValidateCompleteUnblockRequest. A request with a bad PUK and a bad serial number
        /// therefore reports E1552 or E1553, not E1551. The complete request is passed where the
        /// options request type is expected, so the shared serial number and attestation rules
        /// apply to it as well.
        /// </summary>
        public static APIResultModel ValidateCompleteUnblockAttestedRequest(ShieldCompleteUnblockAttestedRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E1550]: Complete attested unblock request is null");
            }

            if (string.IsNullOrEmpty(request.OldPuk) || !IsPuk(request.OldPuk))
            {
                return new APIResultModel(success: false, message: "Error [E1552]: Invalid old security token PUK");
            }

            if (string.IsNullOrEmpty(request.NewPuk) || !IsPuk(request.NewPuk))
            {
                return new APIResultModel(success: false, message: "Error [E1553]: Invalid new security token PUK");
            }

            return ValidateAttestedUnblockRequest(request);
        }

        /// <summary>
        /// Unlike the FIDO2 registration check, both attestation certificates are required here and
        /// neither may be blank. Each PEM is capped at 8192 characters separately, and one over the
        /// limit is enough to fail with E1555. The caller must have already rejected a null
        /// request, because this method reads fields without a null check.
        /// </summary>
        private static APIResultModel ValidateAttestedUnblockRequest(ShieldGetUnblockOptionsAttestedRequest request)
        {
            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E1551]: Invalid security token serial number");
            }

            if (string.IsNullOrWhiteSpace(request.SecurityTokenAttestationCertificatePem) || string.IsNullOrWhiteSpace(request.SlotAttestationCertificatePem))
            {
                return new APIResultModel(success: false, message: "Error [E1554]: The security token and key slot attestations are required");
            }

            if (request.SecurityTokenAttestationCertificatePem.Length > 8192 || request.SlotAttestationCertificatePem.Length > 8192)
            {
                return new APIResultModel(success: false, message: "Error [E1555]: Security token attestation certificate is too large");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// The subscription ID must pass the GUID format check. The serial number must be non-blank
        /// and no longer than MaximumSupportContactPhoneLength, the same bound every serial number
        /// check in this class uses.
        /// </summary>
        public static APIResultModel ValidateSecurityTokenInventoryRequest(ShieldSecurityTokenInventoryRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E1029]: Security token inventory request is null");
            }

            if (!FormatCheckerService.IsGuid(request.SubscriptionID))
            {
                return new APIResultModel(success: false, message: "Error [E1030]: Invalid subscription ID");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E1031]: Invalid security token serial number");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Needs only a non-blank serial number within the shared length bound. No subscription or
        /// identity fields are checked here.
        /// </summary>
        public static APIResultModel ValidateRemoveMySecurityTokenRequest(ShieldRemoveMySecurityTokenRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E2127]: Remove my security token request is null");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E2128]: Invalid security token serial number");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// The requester PIN is optional, and an empty or null PIN skips both PIN checks. If a PIN
        /// is sent, it must first have the right format (E914), and only then must the request also
        /// approve (E915). A well-formed PIN sent with Authorized false is therefore rejected,
        /// while a denial with no PIN passes.
        /// </summary>
        public static APIResultModel ValidateSetUnblockAuthorizationRequest(ShieldSetUnblockAuthorizationRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E911]: Set unblock authorization request is null");
            }

            if (!FormatCheckerService.IsGuid(request.SubscriptionID))
            {
                return new APIResultModel(success: false, message: "Error [E912]: Invalid subscription ID");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E913]: Invalid security token serial number");
            }

            // Empty and null are both treated as "no PIN sent", so an empty string never reaches
            // IsUnblockRequesterPin.
            bool requesterPinCheckRequested = !string.IsNullOrEmpty(request.RequesterPin);
            if (requesterPinCheckRequested && !IsUnblockRequesterPin(request.RequesterPin))
            {
                return new APIResultModel(success: false, message: "Error [E914]: Invalid unblock request PIN");
            }

            if (requesterPinCheckRequested && !request.Authorized)
            {
                return new APIResultModel(success: false, message: "Error [E915]: A PIN is only checked when approving an unblock request");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// The identity token is checked only when the caller passes requireIDToken, and it must
        /// then pass the GUID format check. The authentication type must be a named member of its
        /// enum, so a number cast to the enum that has no name is rejected. The 256 length limit
        /// applies to the untrimmed user name, but the email check runs on the trimmed value, so
        /// surrounding spaces are allowed.
        /// </summary>
        public static APIResultModel ValidateRequestUnblockRequest(ShieldRequestUnblockRequest request, bool requireIDToken = false)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E2026]: Unblock request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(success: false, message: "Error [E2027]: Invalid identity verification token");
            }

            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(success: false, message: "Error [E2028]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) || request.UserName.Length > 256 || !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(success: false, message: "Error [E2029]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E2030]: Invalid security token serial number");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// A PIN is valid only when its length exactly equals
        /// MaximumSupportCustomerEmailToAddresses and every character is an ASCII digit 0 to 9.
        /// char.IsAsciiDigit rejects digits from other scripts, such as full-width digits, which
        /// char.IsDigit would accept.
        /// </summary>
        private static bool IsUnblockRequesterPin(string requesterPin)
        {
            return requesterPin != null
                && requesterPin.Length == MaximumSupportCustomerEmailToAddresses
                && requesterPin.All(char.IsAsciiDigit);
        }

        /// <summary>
        /// Identity and serial number checks match ValidateRequestUnblockRequest. After them comes
        /// the certificate material. The primary signing request is required, and the secondary
        /// request and both slot attestations are optional. Each optional field uses ?. with a
        /// lifted comparison: when the value is null, the comparison with the limit is false, so a
        /// missing value never fails a length check. For example, a null
        /// SecondaryCertificateRequestPem passes E817 whatever the primary's length is, as long as
        /// the primary is within MaxCertificateRequestLength.
        /// </summary>
        public static APIResultModel ValidateIssueCertificatesRequest(ShieldIssueCertificatesRequest request, bool requireIDToken = false)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E811]: Issue certificates request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(success: false, message: "Error [E812]: Invalid identity verification token");
            }

            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(success: false, message: "Error [E813]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) || request.UserName.Length > 256 || !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(success: false, message: "Error [E814]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E815]: Invalid security token serial number");
            }

            if (string.IsNullOrWhiteSpace(request.CertificateRequestPem))
            {
                return new APIResultModel(success: false, message: "Error [E816]: A certificate signing request is required");
            }

            if (request.CertificateRequestPem.Length > MaxCertificateRequestLength || request.SecondaryCertificateRequestPem?.Length > MaxCertificateRequestLength)
            {
                return new APIResultModel(success: false, message: "Error [E817]: The certificate signing request is too long");
            }

            // Both slot attestations share the 8192 character cap used for attestation PEMs
            // elsewhere in this class. Each is tested on its own, so an oversized secondary
            // attestation fails even when the primary is small.
            if (request.SlotAttestationCertificatePem?.Length > 8192 || request.SecondarySlotAttestationCertificatePem?.Length > 8192)
            {
                return new APIResultModel(success: false, message: "Error [E818]: The security token attestation is too long");
            }

            // The secondary certificate comes from its own key slot, so an attestation bound to the
            // primary slot cannot stand in for it.
            if (request.HasSlotAttestation() && request.HasSecondaryCertificateRequest() && !request.HasSecondarySlotAttestation())
            {
                // This rule applies only when a primary slot attestation is present. With no
                // primary attestation, a secondary request without its own attestation still
                // passes.
                return new APIResultModel(success: false, message: "Error [E819]: The secondary certificate signing request needs its own security token attestation");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Throws on null instead of returning false, so callers must screen for null first. The
        /// accepted lengths are hex character counts: 32 characters is 16 bytes (AES-128), 48 is 24
        /// bytes (TDES or AES-192), and 64 is 32 bytes (AES-256). Uri.IsHexDigit accepts 0-9, a-f
        /// and A-F, so "00AAbbCC…" of length 48 passes, and any other character or any other length
        /// fails.
        /// </summary>
        public static bool IsManagementKey(string managementKey)
        {
            ArgumentNullException.ThrowIfNull(managementKey);

            // The PIV management key is one of the TDES, AES-128, AES-192, and AES-256 keys, as case insensitive hex.
            int keyLength = managementKey.Length;
            if (keyLength != 32 && keyLength != 48 && keyLength != 64)
            {
                return false;
            }

            return managementKey.All(Uri.IsHexDigit);
        }

        /// <summary>
        /// Examples: "12345" fails on length, "123456" and "12345678" pass, "1234567a" fails the
        /// digit check, and "123456789" fails on length. Null throws rather than returning false,
        /// which is why every caller tests IsNullOrEmpty first.
        /// </summary>
        public static bool IsPuk(string puk)
        {
            // PUK is between 6-8 digits.
            ArgumentNullException.ThrowIfNull(puk);

            int pukLength = puk.Length;
            if (pukLength < 6 || pukLength > 8)
            {
                return false;
            }

            // Make sure PUK doesn't contain invalid characters
            if (!puk.All(char.IsAsciiDigit))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// As with the user name checks, the 256 limit applies to the raw email, while IsEmail sees
        /// the trimmed value. The request itself is not changed, so the stored email keeps any
        /// surrounding spaces.
        /// </summary>
        public static APIResultModel ValidateIdentityVerificationStartRequest(IdentityVerificationStartRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E754]: Identity verification request is null");
            }

            if (string.IsNullOrWhiteSpace(request.Email) || request.Email.Length > 256 || !FormatCheckerService.IsEmail(request.Email.Trim()))
            {
                return new APIResultModel(success: false, message: "Error [E755]: Invalid email address");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        public static APIResultModel ValidateShieldInstanceResolutionRequest(ShieldInstanceResolutionRequest request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E756]: Shield instance resolution request is null");
            }

            // If DomainEnding is null, the ?. operator passes null straight to IsDomainName rather
            // than an empty string, so that method alone decides whether a missing ending fails.
            if (!FormatCheckerService.IsDomainName(request.DomainEnding?.Trim()))
            {
                return new APIResultModel(success: false, message: "Error [E757]: Invalid domain ending");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Generic over the payload type, and looks only at TenantID and SubscriptionID, which must
        /// both pass the GUID format check. The tenant is checked first, so a request with both IDs
        /// bad reports E1080.
        /// </summary>
        public static APIResultModel ValidateIdentityTenantClaimRequest<T>(CertificateAuthModel<T> request)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E1079]: Identity claim request is null");
            }

            if (!FormatCheckerService.IsGuid(request.TenantID))
            {
                return new APIResultModel(success: false, message: "Error [E1080]: Invalid tenant ID");
            }

            if (!FormatCheckerService.IsGuid(request.SubscriptionID))
            {
                return new APIResultModel(success: false, message: "Error [E1081]: Invalid subscription ID");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Allows up to 100 entries, so 100 passes and 101 fails before any entry is examined. Each
        /// entry is trimmed, and null entries become empty before the domain name check. Duplicates
        /// are found after trimming and without regard to case, so "Contoso.com" and " contoso.com"
        /// count as the same ending and fail with E1085. The list itself is not changed; the
        /// trimmed values exist only inside this check.
        /// </summary>
        public static APIResultModel ValidateIdentityTenantClaimDomainEndings(List<string> domainEndings)
        {
            if (domainEndings == null)
            {
                return new APIResultModel(success: false, message: "Error [E1082]: Domain endings are missing");
            }

            if (domainEndings.Count > 100)
            {
                return new APIResultModel(success: false, message: $"Error [E1083]: An organization can have at most {100} domain endings");
            }

            HashSet<string> domainEndingSet = new(StringComparer.OrdinalIgnoreCase);

            foreach (string? domainEnding in domainEndings)
            {
                string normalizedDomainEnding = (domainEnding ?? string.Empty).Trim();

                if (!FormatCheckerService.IsDomainName(normalizedDomainEnding))
                {
                    return new APIResultModel(success: false, message: "Error [E1084]: Invalid domain ending");
                }

                if (!domainEndingSet.Add(normalizedDomainEnding))
                {
                    return new APIResultModel(success: false, message: "Error [E1085]: A domain ending was sent twice");
                }
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// The user name only has to contain an '@' here, a looser test than the IsEmail check used
        /// by the unblock and certificate requests. So "a@" passes this method but could fail
        /// there. A reason is also required, at most 256 characters.
        /// </summary>
        public static APIResultModel ValidateFIDO2ChallengeRequest(ShieldFIDO2ChallengeRequest request, bool requireIDToken = false)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E680]: FIDO2 challenge request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(success: false, message: "Error [E693]: Invalid identity verification token");
            }

            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(success: false, message: "Error [E764]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) || request.UserName.Length > 256 || !request.UserName.Contains('@'))
            {
                return new APIResultModel(success: false, message: "Error [E683]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E791]: Invalid security token serial number");
            }

            if (string.IsNullOrWhiteSpace(request.Reason) || request.Reason.Length > 256)
            {
                return new APIResultModel(success: false, message: "Error [E684]: Invalid reason");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Checks the credential chain from the outside in: a missing response, credential or inner
        /// response all give E2006 before any field is read. This order also prevents a null
        /// dereference in the Id, AttestationObject and ClientDataJSON checks that follow.
        /// </summary>
        public static APIResultModel ValidateFIDO2RegistrationRequest(ShieldFIDO2RegistrationRequest request, bool requireIDToken = false)
        {
            if (request == null)
            {
                return new APIResultModel(success: false, message: "Error [E2002]: FIDO2 registration request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(success: false, message: "Error [E2003]: Invalid identity verification token");
            }

            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(success: false, message: "Error [E765]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) || request.UserName.Length > 256 || !request.UserName.Contains('@'))
            {
                return new APIResultModel(success: false, message: "Error [E2004]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) || request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(success: false, message: "Error [E2005]: Invalid security token serial number");
            }

            if (request.Fido2AuthenticationResponse == null || request.Fido2AuthenticationResponse.PublicKeyCredential == null || request.Fido2AuthenticationResponse.PublicKeyCredential.Response == null)
            {
                return new APIResultModel(success: false, message: "Error [E2006]: The FIDO2 credential is missing");
            }

            if (string.IsNullOrWhiteSpace(request.Fido2AuthenticationResponse.PublicKeyCredential.Id))
            {
                return new APIResultModel(success: false, message: "Error [E2007]: Invalid FIDO2 credential ID");
            }

            if (string.IsNullOrWhiteSpace(request.Fido2AuthenticationResponse.PublicKeyCredential.Response.AttestationObject))
            {
                return new APIResultModel(success: false, message: "Error [E2008]: Invalid FIDO2 attestation object");
            }

            if (string.IsNullOrWhiteSpace(request.Fido2AuthenticationResponse.PublicKeyCredential.Response.ClientDataJSON))
            {
                return new APIResultModel(success: false, message: "Error [E2009]: Invalid FIDO2 client data");
            }

            // Attestations are optional here, but they must come as a pair. Sending only the token
            // attestation, or only the slot attestation, fails with E1579. The size check
            // afterwards uses ?. so that a missing pair passes it.
            bool hasSecurityTokenAttestation = !string.IsNullOrWhiteSpace(request.SecurityTokenAttestationCertificatePem);
            bool hasSlotAttestation = !string.IsNullOrWhiteSpace(request.SlotAttestationCertificatePem);
            if (hasSecurityTokenAttestation != hasSlotAttestation)
            {
                return new APIResultModel(success: false, message: "Error [E1579]: The security token and key slot attestations must be sent together");
            }

            if (request.SecurityTokenAttestationCertificatePem?.Length > 8192 || request.SlotAttestationCertificatePem?.Length > 8192)
            {
                return new APIResultModel(success: false, message: "Error [E1580]: Security token attestation certificate is too large");
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Null checks on the four required parts come first, so the later steps can read the lists
        /// without guarding them. The token type and audience checks are on by default. The
        /// external CA check is off by default. At most one identity domain is allowed, and an
        /// empty domain list passes because the loop then has nothing to check.
        /// ValidateIdentityDomainDetails rewrites each domain it checks, so a successful call
        /// leaves the onboarding object normalized.
        /// </summary>
        public static APIResultModel ValidateIdentityOnboardingObject(IdentityOnboardingDetails? identityOnboarding, bool validateSecurityTokens = true, bool validateExternalCA = false)
        {
            if (identityOnboarding == null)
            {
                return new APIResultModel(success: false, message: "Error [E618]: Identity Onboarding is null");
            }

            if (!FormatCheckerService.IsGuid(identityOnboarding.SubscriptionID))
            {
                return new APIResultModel(success: false, message: "Error [E619]: Subscription ID is empty");
            }

            if (!FormatCheckerService.IsGuid(identityOnboarding.ProfileID))
            {
                return new APIResultModel(success: false, message: "Error [E620]: Profile ID is empty");
            }

            if (identityOnboarding.AvailableSecurityTokenTypes == null)
            {
                return new APIResultModel(success: false, message: "Error [E728]: Security key types are missing");
            }

            if (identityOnboarding.IdentityDomains == null)
            {
                return new APIResultModel(success: false, message: "Error [E729]: Identity domains are missing");
            }

            if (identityOnboarding.IdentityUsers == null)
            {
                return new APIResultModel(success: false, message: "Error [E924]: The users allowed to use passwordless are missing");
            }

            // Runs after the null checks and before every selection-dependent check, so the token
            // type, audience and external CA checks all see the normalized selections rather than
            // the raw input.
            identityOnboarding.NormalizeInfrastructureSelections();

            if (validateSecurityTokens)
            {
                APIResultModel supportedSecurityTokenTypesResult = ValidateIdentitySecurityTokenTypes(identityOnboarding.AvailableSecurityTokenTypes);
                if (!supportedSecurityTokenTypesResult.Success)
                {
                    return supportedSecurityTokenTypesResult;
                }

                APIResultModel identityAudienceResult = ValidateIdentityAudience(identityOnboarding);
                if (!identityAudienceResult.Success)
                {
                    return identityAudienceResult;
                }
            }

            if (validateExternalCA)
            {
                APIResultModel externalCAResult = ValidateExternalCACertificates(identityOnboarding);
                if (!externalCAResult.Success)
                {
                    return externalCAResult;
                }
            }

            // The count check comes before the loop, so a profile with two domains is rejected
            // without either domain being checked or normalized.
            if (identityOnboarding.IdentityDomains.Count > 1)
            {
                return new APIResultModel(success: false, message: "Error [E2060]: An identity profile can have only one domain, add its other domain endings as additional domain endings");
            }

            foreach (IdentityDomainDetails identityDomainObject in identityOnboarding.IdentityDomains)
            {
                // Passes requireDomainName false, so a domain with a blank name is accepted at
                // this point. Its name is then set to the empty string, and only its additional
                // endings go through format checks.
                APIResultModel result = ValidateIdentityDomainDetails(identityDomainObject, requireDomainName: false);
                if (result.Success == false)
                {
                    return result;
                }
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Reuses the onboarding check with the token type and audience checks turned off, then
        /// applies its own versions. Here an empty token type list is allowed, and the type check
        /// runs only when at least one type is selected, unlike onboarding, which rejects an empty
        /// list with E621. The audience check always runs.
        /// </summary>
        public static APIResultModel ValidateIdentityCSRRequest(IdentityOnboardingDetails identityOnboarding)
        {
            APIResultModel baseResult = ValidateIdentityOnboardingObject(identityOnboarding, validateSecurityTokens: false);
            if (!baseResult.Success || identityOnboarding == null)
            {
                return baseResult;
            }

            if (identityOnboarding.AvailableSecurityTokenTypes.Count > 0)
            {
                APIResultModel securityTokenTypesResult = ValidateIdentitySecurityTokenTypes(identityOnboarding.AvailableSecurityTokenTypes);
                if (!securityTokenTypesResult.Success)
                {
                    return securityTokenTypesResult;
                }
            }

            return ValidateIdentityAudience(identityOnboarding);
        }

        /// <summary>
        /// Throws on a null list rather than returning a result. Duplicates are not rejected: ["X",
        /// "X"] passes as long as ShieldSupportedSecurityTokens contains "X". The first unsupported
        /// entry stops the loop with E622.
        /// </summary>
        public static APIResultModel ValidateIdentitySecurityTokenTypes(List<string> securityTokenTypes)
        {
            ArgumentNullException.ThrowIfNull(securityTokenTypes);

            if (securityTokenTypes.Count == 0)
            {
                return new APIResultModel(success: false, message: "Error [E621]: Please select at least one security key type to proceed with onboarding");
            }

            foreach (string securityTokenType in securityTokenTypes)
            {
                if (!ShieldSupportedSecurityTokens.Contains(securityTokenType))
                {
                    return new APIResultModel(success: false, message: "Error [E622]: Unsupported security key type");
                }
            }

            return new APIResultModel(success: true, message: "Success");
        }

        public static APIResultModel ValidateIdentityAudience(IdentityOnboardingDetails identityOnboarding)
        {
            ArgumentNullException.ThrowIfNull(identityOnboarding);

            return ValidateIdentityAudience(identityOnboarding.AssignToAllLicensedUsers, identityOnboarding.IdentityUsers);
        }

        /// <summary>
        /// When assignToAllLicensedUsers is true, the list is not inspected at all, so even null or
        /// malformed entries pass. Otherwise each entry must be non-null, have a valid GUID object
        /// ID and be of type exactly "User" or "Group", a case-sensitive match. Object IDs must be
        /// unique without regard to case. A null FriendlyName passes, because the lifted comparison
        /// is false, and names longer than 256 characters fail.
        /// </summary>
        public static APIResultModel ValidateIdentityAudience(bool assignToAllLicensedUsers, List<AADObjectModel>? identityUsers)
        {
            if (assignToAllLicensedUsers)
            {
                return new APIResultModel(success: true, message: "Success");
            }

            if (identityUsers == null || identityUsers.Count == 0)
            {
                return new APIResultModel(success: false, message: "Error [E925]: Please select at least one user or group for passwordless or allow all licensed users");
            }

            HashSet<string> objectIdSet = new(StringComparer.OrdinalIgnoreCase);

            foreach (AADObjectModel? identityUser in identityUsers)
            {
                if (identityUser == null || !FormatCheckerService.IsGuid(identityUser.ObjectId))
                {
                    return new APIResultModel(success: false, message: "Error [E926]: Invalid Entra ID object for passwordless");
                }

                if (identityUser.ObjectType != "User" && identityUser.ObjectType != "Group")
                {
                    return new APIResultModel(success: false, message: "Error [E939]: Only users and groups can use passwordless");
                }

                // The duplicate test runs after the type check, so an entry that is both
                // duplicated and of the wrong type reports E939 rather than E927.
                if (!objectIdSet.Add(identityUser.ObjectId))
                {
                    return new APIResultModel(success: false, message: "Error [E927]: A user or group was added to passwordless more than once");
                }

                if (identityUser.FriendlyName?.Length > 256)
                {
                    return new APIResultModel(success: false, message: "Error [E3171]: The name of a user or group for passwordless is too long");
                }
            }

            return new APIResultModel(success: true, message: "Success");
        }

        /// <summary>
        /// Validates one domain and normalizes it in place. The domain name is trimmed and
        /// lower-cased, the additional endings are trimmed, lower-cased and deduplicated, and any
        /// ending that repeats the domain name is dropped when AllowAllTenantDomains is set. The
        /// list fields are checked for null first so the later loops can read them. At least one
        /// onboarding method must be chosen (GovID, MFAExistingDomain or ITDeskBootstrap), and at
        /// least one of smart card or FIDO2 must be enabled.
        /// </summary>
        public static APIResultModel ValidateIdentityDomainDetails(IdentityDomainDetails identityDomain, bool requireDomainName = false)
        {
            if (identityDomain == null)
            {
                return new APIResultModel(success: false, message: "Error [E632]: Identity domain is null");
            }

            if (!FormatCheckerService.IsGuid(identityDomain.DomainID))
            {
                return new APIResultModel(success: false, message: "Error [E730]: Identity domain ID is invalid");
            }

            if (identityDomain.AdditionalDomainEndings == null)
            {
                return new APIResultModel(success: false, message: "Error [E731]: Domain endings are missing");
            }

            if (identityDomain.AltAccounts == null)
            {
                return new APIResultModel(success: false, message: "Error [E732]: Alternative accounts are missing");
            }

            if (!identityDomain.GovID && !identityDomain.MFAExistingDomain && !identityDomain.ITDeskBootstrap)
            {
                return new APIResultModel(success: false, message: "Error [E633]: Please select at least one onboarding method to proceed");
            }

            if (!identityDomain.SmartCardEnabled && !identityDomain.FIDO2KeyEnabled)
            {
                return new APIResultModel(success: false, message: "Error [E2440]: Please allow smart card or FIDO2 onboarding for the domain");
            }

            // The name is written back before it is validated, so a caller still gets a trimmed,
            // lower-cased name even if a later check fails. A null name becomes the empty string.
            identityDomain.DomainName = (identityDomain.DomainName ?? string.Empty).Trim().ToLowerInvariant();

            // When the name is blank and requireDomainName is false, the format check is skipped
            // entirely, so an empty name passes here.
            if (requireDomainName || identityDomain.DomainName.Length > 0)
            {
                if (!FormatCheckerService.IsDomainName(identityDomain.DomainName))
                {
                    return new APIResultModel(success: false, message: "Error [E634]: Please enter a valid domain name, for example contoso.com");
                }
            }

            string additionalDomainEndingLimitMessage = $"Error [E1086]: A domain can have at most {99} additional domain endings";
            // This pre-check allows one extra entry when AllowAllTenantDomains is set, because one
            // entry may repeat the domain name and is then dropped below. Without the flag the
            // limit is 100, so 99 entries pass and 100 fail. With it the limit is 101, so 100
            // entries get through to the loop.
            int allTenantDomainsExclusionCount = identityDomain.AllowAllTenantDomains ? 1 : 0;
            int additionalDomainEndingServerLimit = 100 + allTenantDomainsExclusionCount;

            if (identityDomain.AdditionalDomainEndings.Count >= additionalDomainEndingServerLimit)
            {
                return new APIResultModel(success: false, message: additionalDomainEndingLimitMessage);
            }

            List<IdentityAdditionalDomainEndingDetails> additionalDomainEndings = new();
            HashSet<string> additionalDomainEndingSet = new(StringComparer.Ordinal);

            // Each ending is normalized the same way as the domain name, so comparing them with
            // ordinal equality is enough. Null entries and malformed names fail with E635 before
            // any comparison.
            foreach (IdentityAdditionalDomainEndingDetails? additionalDomainEnding in identityDomain.AdditionalDomainEndings)
            {
                string additionalDomainEndingName = (additionalDomainEnding?.DomainEnding ?? string.Empty).Trim().ToLowerInvariant();
                if (additionalDomainEnding == null || !FormatCheckerService.IsDomainName(additionalDomainEndingName))
                {
                    return new APIResultModel(success: false, message: "Error [E635]: Please enter a valid domain ending, for example contoso.onmicrosoft.com");
                }

                bool isDomainNameEnding = additionalDomainEndingName == identityDomain.DomainName;
                // With AllowAllTenantDomains set, an ending equal to the domain name is skipped
                // before it is added to the set. Every such copy is dropped and none counts as a
                // duplicate. Without the flag, the same ending fails with E636 below.
                if (isDomainNameEnding && identityDomain.AllowAllTenantDomains)
                {
                    continue;
                }

                if (isDomainNameEnding || !additionalDomainEndingSet.Add(additionalDomainEndingName))
                {
                    return new APIResultModel(success: false, message: "Error [E636]: This domain ending has already been added");
                }

                // The normalized text is written back into the caller's entry object, and that
                // same object is kept in the rebuilt list.
                additionalDomainEnding.DomainEnding = additionalDomainEndingName;
                additionalDomainEndings.Add(additionalDomainEnding);
            }

            // Counts only the endings that were kept. For example, with AllowAllTenantDomains set
            // and 100 entries, one of which matches the domain name, 99 are kept and the check
            // passes. If none of the 100 match, all 100 are kept and it fails.
            if (additionalDomainEndings.Count >= 100)
            {
                return new APIResultModel(success: false, message: additionalDomainEndingLimitMessage);
            }

            // Replaces the caller's list with the filtered one, so dropped endings that matched
            // the domain name are gone once this method succeeds.
            identityDomain.AdditionalDomainEndings = additionalDomainEndings;

            bool selectedDomainNameCanOnboard = identityDomain.DomainNameEnabled || identityDomain.AllowAllTenantDomains;
            // A named domain needs some way to onboard: either the name itself is enabled, or all
            // tenant domains are allowed, or at least one additional ending was kept. A domain
            // with a blank name skips this rule.
            if (identityDomain.DomainName.Length > 0 && !selectedDomainNameCanOnboard && additionalDomainEndings.Count == 0)
            {
                return new APIResultModel(success: false, message: "Error [E2493]: Allow at least one domain to onboard with Shield");
            }

            HashSet<string> altAccountNameSet = new(StringComparer.OrdinalIgnoreCase);
            HashSet<string> altAccountIdSet = new(StringComparer.OrdinalIgnoreCase);
            List<string> configuredAccounts = new();

            // Accounts are checked in list order, and each is compared only with the ones accepted
            // before it. ValidateIdentityAltAccountDetails runs first, so the duplicate checks
            // always see an account that passed its own checks. IDs and prefix and suffix pairs
            // must both be unique without regard to case.
            foreach (IdentityAltAccountDetails identityAlt in identityDomain.AltAccounts)
            {
                APIResultModel identityAltResult = ValidateIdentityAltAccountDetails(identityAlt);
                if (!identityAltResult.Success)
                {
                    return identityAltResult;
                }

                if (!altAccountIdSet.Add(identityAlt.AltDomainID))
                {
                    return new APIResultModel(success: false, message: "Error [E762]: Two alternative accounts have the same ID");
                }

                // The "|" separator keeps the prefix and suffix apart, so prefix "ab" with suffix
                // "c" and prefix "a" with suffix "bc" are different pairs here. The joined name
                // "abc", checked next, is the same for both.
                string compositeKey = identityAlt.AliasPrefix + "|" + identityAlt.AliasSuffix;
                if (!altAccountNameSet.Add(compositeKey))
                {
                    return new APIResultModel(success: false, message: "Error [E638]: This alternative account has already been added");
                }

                string newAccountName = identityAlt.AliasPrefix + identityAlt.AliasSuffix;
                // Compares the joined prefix and suffix with the names of all earlier accepted
                // accounts. The name is added to configuredAccounts only after it passes, so a
                // rejected account never affects later comparisons.
                APIResultModel distinctResult = ValidateAltAccountAffixIsDistinct(newAccountName, configuredAccounts);
                if (!distinctResult.Success)
                {
                    return distinctResult;
                }

                configuredAccounts.Add(newAccountName);
            }

            return new APIResultModel(success: true, message: "Success");
        }
    }
}
