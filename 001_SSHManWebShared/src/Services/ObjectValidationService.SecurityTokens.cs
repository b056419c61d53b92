/*
 * Validates incoming security token and identity verification request models before they are used.
 * Each public method returns an APIResultModel that either succeeds or carries one coded error
 * message for the first check that failed. Checks run in a fixed order and stop at the first
 * failure, so the early null guards are what make later property accesses and null-forgiving
 * dereferences valid. Several methods build on others. The MSP variants run the common validator,
 * add partner portal restrictions and finish with ValidateMSPSubscriptionPayload. Assignment hands
 * its token to the single registration validator. Bulk registration runs
 * ValidateSecurityTokenToRegister on each entry before its checks across entries.
 */
using System;
using System.Linq;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services
{
    /// <summary>
    /// Provides validation methods to verify object properties are as expected
    /// </summary>
    public static partial class ObjectValidationService
    {
        /// <summary>
        /// Validates a request to register credentials on a security token
        /// </summary>
        /// <param name="request">The registration request payload</param>
        /// <param name="requireIDToken">Indicates whether the identity verification token must be present</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateRegisterSecurityTokenCredentialsRequest(
            ShieldRegisterSecurityTokenCredentialsRequest? request,
            bool requireIDToken = false)
        {
            // Checks run top to bottom and the first failure wins, so a request with both a bad
            // user name and a bad serial number reports only E770. The null guard must stay first
            // because every later check dereferences request.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E767]: Register security token credentials request is null");
            }

            // The identity token is checked only when the caller asks for it; with requireIDToken
            // false, any IDToken value, including null, passes here.
            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(false, "Error [E768]: Invalid identity verification token");
            }

            // The generic Enum.IsDefined rejects values that are not named members of the enum,
            // such as an out-of-range integer cast to the enum type.
            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(false, "Error [E769]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) ||
                request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(false, "Error [E770]: Invalid user principal name");
            }

            // The serial number limit reuses MaximumSupportContactPhoneLength and is measured
            // without trimming; the serial number gets no character or format check here.
            if (string.IsNullOrWhiteSpace(request.SerialNumber) ||
                request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(false, "Error [E771]: Invalid security token serial number");
            }

            // The management key and the PUK are each optional: IsManagementKey and IsPuk run only
            // when HasManagementKey or HasPuk report a value, so a request without them passes
            // these two checks.
            if (request.HasManagementKey() && !IsManagementKey(request.ManagementKey))
            {
                return new APIResultModel(false, "Error [E772]: Invalid security token management key");
            }

            if (request.HasPuk() && !IsPuk(request.Puk))
            {
                return new APIResultModel(false, "Error [E773]: Invalid security token PUK");
            }

            // The two attestation PEMs must be sent together or not at all, and the inequality of
            // the two flags catches exactly one being present. For example, a security token PEM
            // with a blank slot PEM gives true != false and returns E774.
            var hasSecurityTokenPem = !string.IsNullOrWhiteSpace(request.SecurityTokenAttestationCertificatePem);
            var hasSlotPem = !string.IsNullOrWhiteSpace(request.SlotAttestationCertificatePem);
            if (hasSecurityTokenPem != hasSlotPem)
            {
                return new APIResultModel(
                    false,
                    "Error [E774]: The security token and key slot attestations must be sent together");
            }

            // The ?. operator turns an absent PEM into a null length, and null > 8192 is false, so
            // missing certificates pass; only a PEM longer than 8192 characters fails.
            if (request.SecurityTokenAttestationCertificatePem?.Length > 8192 ||
                request.SlotAttestationCertificatePem?.Length > 8192)
            {
                return new APIResultModel(false, "Error [E775]: Security token attestation certificate is too large");
            }

            // This runs after the pairing and size checks, so a request with a PUK and only one
            // PEM reports E774 rather than E776.
            if (request.HasPuk() && !request.HasAttestation())
            {
                return new APIResultModel(
                    false,
                    "Error [E776]: A PUK can only be registered with a security token attestation");
            }

            // Rejects a request that would change nothing: it must have at least a reset reported
            // by ResetsAnything, a management key or a PUK. A request carrying only identity
            // fields therefore fails with E777.
            if (!request.ResetsAnything() && !request.HasManagementKey() && !request.HasPuk())
            {
                return new APIResultModel(false, "Error [E777]: Nothing to register on the security token");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a request to reset a security token back to its factory state
        /// </summary>
        /// <param name="request">The reset request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateResetSecurityTokenRequest(ShieldResetSecurityTokenRequest? request)
        {
            // Applies the same user name and serial number rules as the credentials request, but
            // without the identity token and authentication type checks.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E3151]: Reset security token request is null");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) ||
                request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(false, "Error [E3152]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) ||
                request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(false, "Error [E3153]: Invalid security token serial number");
            }

            // This comes before the attestation checks, so a request that resets nothing reports
            // E3154 even if its PEMs are also mismatched or too large.
            if (!request.ResetsAnything())
            {
                return new APIResultModel(false, "Error [E3154]: Nothing was reset on the security token");
            }

            // Applies the same pairing rule and 8192-character limit as the credentials request,
            // under this method's own error codes.
            var hasSecurityTokenPem = !string.IsNullOrWhiteSpace(request.SecurityTokenAttestationCertificatePem);
            var hasSlotPem = !string.IsNullOrWhiteSpace(request.SlotAttestationCertificatePem);
            if (hasSecurityTokenPem != hasSlotPem)
            {
                return new APIResultModel(
                    false,
                    "Error [E2124]: The security token and key slot attestations must be sent together");
            }

            if (request.SecurityTokenAttestationCertificatePem?.Length > 8192 ||
                request.SlotAttestationCertificatePem?.Length > 8192)
            {
                return new APIResultModel(false, "Error [E1077]: Security token attestation certificate is too large");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a begin enrollment request
        /// </summary>
        /// <param name="request">The begin enrollment request</param>
        /// <param name="requireIDToken">Indicates whether the identity verification token must be present</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateBeginEnrollmentRequest(
            ShieldBeginEnrollmentRequest? request,
            bool requireIDToken = false)
        {
            // Shares the identity token, authentication type, user name and serial number checks
            // with the credentials request; the only extra rule concerns the token model.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E792]: Begin enrollment request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(false, "Error [E793]: Invalid identity verification token");
            }

            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(false, "Error [E794]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) ||
                request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(false, "Error [E795]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) ||
                request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(false, "Error [E796]: Invalid security token serial number");
            }

            // The model is optional here: a null or blank SecurityTokenType skips the check, while
            // any other value must be in ShieldSupportedSecurityTokens after trimming.
            if (!string.IsNullOrWhiteSpace(request.SecurityTokenType) &&
                !SmartCardTypes.ShieldSupportedSecurityTokens.Contains(request.SecurityTokenType.Trim()))
            {
                return new APIResultModel(false, "Error [E2041]: Unsupported security token model");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a request to register a security token
        /// </summary>
        /// <param name="request">The registration request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateRegisterSecurityTokenRequest(ShieldRegisterSecurityTokenRequest? request)
        {
            // This request is keyed by SubscriptionID rather than by a user name, and, unlike the
            // begin enrollment request, it requires a model.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E2043]: Register security token request is null");
            }

            if (!FormatCheckerService.IsGuid(request.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E2044]: Invalid subscription ID");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) ||
                request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(false, "Error [E2045]: Invalid security token serial number");
            }

            // Requiring a non-blank SecurityTokenType here is what keeps the later
            // SecurityTokenType.Trim() calls from reaching null.
            if (string.IsNullOrWhiteSpace(request.SecurityTokenType) ||
                !SmartCardTypes.ShieldSupportedSecurityTokens.Contains(request.SecurityTokenType.Trim()))
            {
                return new APIResultModel(false, "Error [E2046]: Unsupported security token model");
            }

            var hasSecurityTokenPem = !string.IsNullOrWhiteSpace(request.SecurityTokenAttestationCertificatePem);
            var hasSlotPem = !string.IsNullOrWhiteSpace(request.SlotAttestationCertificatePem);
            if (hasSecurityTokenPem != hasSlotPem)
            {
                return new APIResultModel(
                    false,
                    "Error [E2051]: The security token and key slot attestations must be sent together");
            }

            if (request.SecurityTokenAttestationCertificatePem?.Length > 8192 ||
                request.SlotAttestationCertificatePem?.Length > 8192)
            {
                return new APIResultModel(false, "Error [E2052]: Security token attestation certificate is too large");
            }

            // A model that CanAttest does not accept may still be registered, but only without an
            // attestation; a model that can attest may be sent with or without one.
            if (!SmartCardTypes.CanAttest(request.SecurityTokenType.Trim()) &&
                request.HasAttestation())
            {
                return new APIResultModel(false, "Error [E2053]: This security token model cannot attest");
            }

            // Without a management key the request is complete, so the two checks below apply only
            // when a key was sent.
            if (!request.HasManagementKey())
            {
                return new APIResultModel(true);
            }

            // A management key is accepted only for models in
            // ShieldManagementKeyUnblockSecurityTokens. The model test comes before the key format
            // test, so a wrong model reports E1592 even when the key is also malformed.
            if (!SmartCardTypes.ShieldManagementKeyUnblockSecurityTokens.Contains(request.SecurityTokenType.Trim()))
            {
                return new APIResultModel(false, "Error [E1592]: Only a HID Crescendo is registered with an admin key");
            }

            if (!IsManagementKey(request.ManagementKey))
            {
                return new APIResultModel(false, "Error [E1593]: The admin key must be 32, 48 or 64 hexadecimal characters");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a bulk security token registration request
        /// </summary>
        /// <param name="request">The bulk registration request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateRegisterSecurityTokensRequest(ShieldRegisterSecurityTokensRequest? request)
        {
            // Validation runs in two phases: each entry on its own through
            // ValidateSecurityTokenToRegister, then checks across entries for repeated serial
            // numbers and repeated attestation certificates.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E1563]: Register security tokens request is null");
            }

            if (!FormatCheckerService.IsGuid(request.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E1564]: Invalid subscription ID");
            }

            // An empty list is treated like a missing one, and more than 1000 entries are rejected
            // before any entry is examined, so the loop below handles at most 1000 items.
            if (request.SecurityTokens == null || request.SecurityTokens.Count == 0)
            {
                return new APIResultModel(false, "Error [E1565]: There are no security tokens to register");
            }

            if (request.SecurityTokens.Count > 1000)
            {
                return new APIResultModel(
                    false, 
                    "Error [E1566]: At most " +
                    1000 +
                    " security tokens can be registered at once");
            }

            // Each entry is paired with its zero-based position so an error can name it; the
            // message adds 1, so a failure in the third entry ends with "(security token 3)".
            // ValidateSecurityTokenToRegister rejects null entries, which is why the lambdas below
            // can dereference every entry.
            foreach (var (securityToken, index) in request.SecurityTokens.Select((value, index) => (value, index)))
            {
                var validation = ValidateSecurityTokenToRegister(securityToken);
                if (!validation.Success)
                {
                    return new APIResultModel(false, validation.Message + " (security token " + (index + 1) + ")");
                }
            }

            // Serial numbers are grouped after DBShieldSecurityToken.NormalizeSerialNumber with
            // ordinal comparison, so entries whose serials normalize to the same string count as
            // duplicates even if their raw text differs. Each repeated key is listed once: three
            // entries sharing one normalized value put a single name in the message.
            var duplicateSerialNumbers = request.SecurityTokens
                .GroupBy(
                    securityToken => DBShieldSecurityToken.NormalizeSerialNumber(securityToken.SerialNumber),
                    StringComparer.Ordinal)
                .Where(serialNumbers => serialNumbers.Count() > 1)
                .Select(serialNumbers => serialNumbers.Key)
                .ToList();
            if (duplicateSerialNumbers.Count > 0)
            {
                return new APIResultModel(
                    false,
                    "Error [E1572]: These security tokens are listed more than once: " +
                    string.Join(", ", duplicateSerialNumbers));
            }

            // Only entries for which HasAttestation is true contribute, using their security token
            // attestation PEM converted to DER. OfType<byte[]> drops null results, so an entry
            // whose PEM yields null is left out of this comparison rather than failing it.
            var attestations = request.SecurityTokens
                .Where(securityToken => securityToken.HasAttestation())
                .Select(securityToken => CertificateStringService.PemToDer(securityToken.SecurityTokenAttestationCertificatePem))
                .OfType<byte[]>()
                .Select(attestation => Convert.ToBase64String(attestation))
                .ToList();
            // The Base64 form of the DER bytes gives strings that Distinct can compare ordinally.
            // With three attestations of which two are identical, Distinct yields 2, which differs
            // from 3, so the request fails with E1573.
            if (attestations.Distinct(StringComparer.Ordinal).Count() != attestations.Count)
            {
                return new APIResultModel(
                    false,
                    "Error [E1573]: The same attestation certificate was sent for more than one security token");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a single security token sent as part of a bulk registration
        /// </summary>
        /// <param name="securityToken">The security token</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateSecurityTokenToRegister(
            ShieldSecurityTokenToRegister? securityToken)
        {
            // Used on each entry by the bulk validator and also callable on its own; an entry
            // carries no identity, user or subscription fields to check.
            if (securityToken == null)
            {
                return new APIResultModel(false, "Error [E1567]: The security token is missing");
            }

            if (string.IsNullOrWhiteSpace(securityToken.SerialNumber) ||
                securityToken.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(false, "Error [E1568]: Invalid security token serial number");
            }

            // An empty model registers the key without one, but the model has to be sent
            if (securityToken.SecurityTokenType == null)
            {
                return new APIResultModel(
                    false,
                    "Error [E3851]: Send the security token model as text, or empty to register the key without one");
            }

            // SecurityTokenType cannot be null at this point because null was rejected just above,
            // so Trim is safe whenever HasSecurityTokenType reports a model.
            if (securityToken.HasSecurityTokenType() &&
                !SmartCardTypes.ShieldSupportedSecurityTokens.Contains(securityToken.SecurityTokenType.Trim()))
            {
                return new APIResultModel(false, "Error [E1569]: Unsupported security token model");
            }

            // This rule goes one way only: a slot attestation needs the security token
            // attestation, but a security token attestation without a slot attestation passes this
            // check.
            if (securityToken.HasSlotAttestation() && !securityToken.HasAttestation())
            {
                return new APIResultModel(
                    false,
                    "Error [E1582]: A key slot attestation must come with the security token attestation that signed it");
            }

            if (securityToken.SecurityTokenAttestationCertificatePem?.Length > 8192 ||
                securityToken.SlotAttestationCertificatePem?.Length > 8192)
            {
                return new APIResultModel(false, "Error [E1570]: Security token attestation certificate is too large");
            }

            // The CanAttest test applies only when a model is given, so an entry with an empty
            // model and an attestation is not rejected here.
            if (securityToken.HasSecurityTokenType() && !SmartCardTypes.CanAttest(securityToken.SecurityTokenType.Trim()) &&
                securityToken.HasAttestation())
            {
                return new APIResultModel(false, "Error [E1571]: This security token model cannot attest");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a request to assign a security token to a pending security token request
        /// </summary>
        /// <param name="request">The assignment request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateAssignSecurityTokenRequest(
            ShieldAssignSecurityTokenRequest? request)
        {
            // TrackingNumber is optional; a null value gives a null length and passes, while more
            // than 128 characters fails. The token itself then goes through the full single
            // registration rules, including its SubscriptionID and model.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E2063]: Assign security token request is null");
            }

            if (!FormatCheckerService.IsGuid(request.RequestID))
            {
                return new APIResultModel(false, "Error [E2064]: Invalid security token request ID");
            }

            if (request.TrackingNumber?.Length > 128)
            {
                return new APIResultModel(false, "Error [E2065]: The tracking number is too long");
            }

            if (request.SecurityToken == null)
            {
                return new APIResultModel(false, "Error [E2066]: The security token to assign is missing");
            }

            return ValidateRegisterSecurityTokenRequest(request.SecurityToken);
        }

        /// <summary>
        /// Validates a security token request ID
        /// </summary>
        /// <param name="requestID">The security token request ID</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateSecurityTokenRequestID(string? requestID)
        {
            // This is the request ID check that the MSP validators add after the IsGuid check made
            // by the common validators.
            if (!FormatCheckerService.IsGuidWithoutWhitespace(requestID))
            {
                return new APIResultModel(false, "Error [E3840]: Invalid security token request ID");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a security token request review submitted from the partner portal
        /// </summary>
        /// <param name="review">The security token request review</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateMSPSecurityTokenRequestReview(
            ShieldSecurityTokenRequestReview? review)
        {
            // The common review validator rejects a null review first, which is why review! below
            // cannot be null.
            var commonValidation = ValidateSecurityTokenRequestReview(review);
            if (!commonValidation.Success)
            {
                return commonValidation;
            }

            // IsNullOrEmpty rather than IsNullOrWhiteSpace means that even a justification made
            // only of spaces is refused from the partner portal.
            if (!string.IsNullOrEmpty(review!.Justification))
            {
                return new APIResultModel(
                    false,
                    "Error [E3841]: A review justification cannot be sent from the partner portal");
            }

            return ValidateSecurityTokenRequestID(review.RequestID);
        }

        /// <summary>
        /// Validates a security token assignment submitted from the partner portal
        /// </summary>
        /// <param name="request">The assignment request</param>
        /// <param name="selectedSubscriptionID">The subscription the logged in user is currently acting on</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateMSPAssignSecurityTokenRequest(
            ShieldAssignSecurityTokenRequest? request,
            string? selectedSubscriptionID)
        {
            // Order matters: the common assignment checks guarantee that request and
            // request.SecurityToken are non-null, which makes the null-forgiving operators below
            // valid.
            var validation = ValidateAssignSecurityTokenRequest(request);
            if (!validation.Success)
            {
                return validation;
            }

            var requestValidation = ValidateSecurityTokenRequestID(request!.RequestID);
            if (!requestValidation.Success)
            {
                return requestValidation;
            }

            var securityToken = request.SecurityToken!;

            // From the partner portal only the serial number and model may be set. Any attestation
            // PEM, management key or tracking number, even one made only of whitespace, or the
            // override flag rejects the request.
            if (!string.IsNullOrEmpty(securityToken.SecurityTokenAttestationCertificatePem) ||
                !string.IsNullOrEmpty(securityToken.SlotAttestationCertificatePem) ||
                !string.IsNullOrEmpty(securityToken.ManagementKey) ||
                request.OverrideRequestedSecurityTokenType ||
                !string.IsNullOrEmpty(request.TrackingNumber))
            {
                return new APIResultModel(
                    false,
                    "Error [E3830]: Only a security key's serial number and model can be assigned from the partner portal");
            }

            // The serial number has already passed the common length check; this adds the
            // character rule for portal input.
            var serialNumberValidation = ValidateMSPSecurityTokenSerialNumber(securityToken.SerialNumber);
            if (!serialNumberValidation.Success)
            {
                return serialNumberValidation;
            }

            // The subscription check runs last, so its error is reported only once every field
            // check has passed.
            return ValidateMSPSubscriptionPayload(securityToken.SubscriptionID, selectedSubscriptionID);
        }

        /// <summary>
        /// Validates a security token inventory request submitted from the MSP portal
        /// </summary>
        /// <param name="request">The inventory request</param>
        /// <param name="selectedSubscriptionID">The subscription the logged in user is currently acting on</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateMSPSecurityTokenInventoryRequest(
            ShieldSecurityTokenInventoryRequest? request,
            string? selectedSubscriptionID)
        {
            // The common inventory checks run first, and the subscription check runs only when
            // they pass.
            var commonValidation = ValidateSecurityTokenInventoryRequest(request);
            if (!commonValidation.Success)
            {
                return commonValidation;
            }

            return ValidateMSPSubscriptionPayload(request!.SubscriptionID, selectedSubscriptionID);
        }

        /// <summary>
        /// Validates a bulk security token registration request submitted from the MSP portal
        /// </summary>
        /// <param name="request">The registration request</param>
        /// <param name="selectedSubscriptionID">The subscription the logged in user is currently acting on</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateMSPRegisterSecurityTokensRequest(
            ShieldRegisterSecurityTokensRequest? request,
            string? selectedSubscriptionID)
        {
            var commonValidation = ValidateRegisterSecurityTokensRequest(request);
            if (!commonValidation.Success)
            {
                return commonValidation;
            }

            // The bulk validation above guarantees a non-empty list with no null entries, so
            // request! and each securityToken can be dereferenced. From the portal the model must
            // be empty as well as the PEMs, so an entry that sends only a model still fails with
            // E3844 and its 1-based position.
            foreach (var (securityToken, index) in request!.SecurityTokens.Select((value, index) => (value, index)))
            {
                if (!string.IsNullOrEmpty(securityToken.SecurityTokenType) ||
                    !string.IsNullOrEmpty(securityToken.SecurityTokenAttestationCertificatePem) ||
                    !string.IsNullOrEmpty(securityToken.SlotAttestationCertificatePem))
                {
                    return new APIResultModel(
                        false,
                        "Error [E3844]: Only a security key's serial number can be registered from the partner portal" +
                        " (security token " + (index + 1) + ")");
                }

                var serialNumberValidation = ValidateMSPSecurityTokenSerialNumber(securityToken.SerialNumber);
                if (!serialNumberValidation.Success)
                {
                    return new APIResultModel(false, serialNumberValidation.Message + " (security token " + (index + 1) + ")");
                }
            }

            return ValidateMSPSubscriptionPayload(request.SubscriptionID, selectedSubscriptionID);
        }

        /// <summary>
        /// Validates the characters of a security key's serial number when it was sent from the MSP portal
        /// </summary>
        /// <param name="serialNumber">The serial number</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateMSPSecurityTokenSerialNumber(string? serialNumber)
        {
            // A null serial becomes an empty string, and surrounding whitespace is ignored, so "
            // AB-12 " passes while "AB 12" fails on the inner space. The IsAscii checks also
            // refuse letters and digits outside ASCII, such as accented letters.
            var trimmedSerialNumber = serialNumber?.Trim() ?? string.Empty;

            if (trimmedSerialNumber.Length <= 0 ||
                !trimmedSerialNumber.All(character => char.IsAsciiLetter(character) || char.IsAsciiDigit(character) || character == '-'))
            {
                return new APIResultModel(
                    false,
                    "Error [E3843]: A security key serial number sent from the partner portal can only contain letters, digits and '-'");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a request for a security key
        /// </summary>
        /// <param name="request">The security token request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateRequestSecurityTokenRequest(
            ShieldRequestSecurityTokenRequest? request)
        {
            // Checks the user, the model, the shipping address unless PickupInOffice is set, the
            // reason and the time zone offset, in that order, and returns the first error.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E2084]: Security token request is null");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) ||
                request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(false, "Error [E2085]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SecurityTokenType) ||
                !SmartCardTypes.ShieldSupportedSecurityTokens.Contains(request.SecurityTokenType.Trim()))
            {
                return new APIResultModel(false, "Error [E2086]: Unsupported security token model");
            }

            // The shipping address is only needed when the key is not picked up in the office
            if (!request.PickupInOffice)
            {
                var addressValidation = ValidateSecurityTokenRequestShippingAddress(request);
                if (!addressValidation.Success)
                {
                    return addressValidation;
                }
            }

            // ReasonForRequest is required and may have at most 256 characters, counted without
            // trimming.
            if (string.IsNullOrWhiteSpace(request.ReasonForRequest) ||
                request.ReasonForRequest.Length > 256)
            {
                return new APIResultModel(false, "Error [E2091]: Invalid reason for the request");
            }

            // The offset must lie between -840 and 840 minutes inclusive, that is, within 14 hours
            // of UTC; 330 passes, while -900 fails.
            if (request.RequesterUtcOffsetMinutes is < -840 or > 840)
            {
                return new APIResultModel(false, "Error [E1599]: Invalid requester time zone");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a review of a pending security token request
        /// </summary>
        /// <param name="review">The security token request review</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateSecurityTokenRequestReview(
            ShieldSecurityTokenRequestReview? review)
        {
            // Justification may be null or empty in this common review; only a length above 256 is
            // refused.
            if (review == null)
            {
                return new APIResultModel(false, "Error [E1007]: Security token request review is null");
            }

            if (!FormatCheckerService.IsGuid(review.RequestID))
            {
                return new APIResultModel(false, "Error [E1008]: Invalid security token request ID");
            }

            if (review.Justification != null && review.Justification.Length > 256)
            {
                return new APIResultModel(false, "Error [E1009]: The justification is too long");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates the fields of the shipping address on a security token request
        /// </summary>
        /// <param name="request">The security token request</param>
        /// <returns>Validation result</returns>
        private static APIResultModel ValidateSecurityTokenRequestShippingAddress(
            ShieldRequestSecurityTokenRequest request)
        {
            // Address allows 256 characters, while city, state and zip code share the
            // 128-character rule of IsValidSecurityTokenRequestAddressField, and none of them is
            // format-checked. Errors follow field order: address, city, state, country, zip code.
            if (string.IsNullOrWhiteSpace(request.Address) ||
                request.Address.Length > 256)
            {
                return new APIResultModel(false, "Error [E2087]: Invalid shipping address");
            }

            if (!IsValidSecurityTokenRequestAddressField(request.City))
            {
                return new APIResultModel(false, "Error [E986]: Invalid shipping city");
            }

            if (!IsValidSecurityTokenRequestAddressField(request.State))
            {
                return new APIResultModel(false, "Error [E2088]: Invalid shipping state");
            }

            // The country is normalized before lookup, so " us " is looked up as the key "US" in
            // IdentityCountries.NamesByCode; a null country fails without reaching Trim.
            if (request.Country == null ||
                !IdentityCountries.NamesByCode.ContainsKey(request.Country.Trim().ToUpperInvariant()))
            {
                return new APIResultModel(false, "Error [E2089]: Invalid shipping country");
            }

            if (!IsValidSecurityTokenRequestAddressField(request.ZipCode))
            {
                return new APIResultModel(false, "Error [E2090]: Invalid shipping zip code");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a city, state or zip code field on a security token request
        /// </summary>
        /// <param name="addressField">The field</param>
        /// <returns>Whether the field is valid</returns>
        private static bool IsValidSecurityTokenRequestAddressField(string? addressField)
        {
            // Requires visible content and at most 128 characters, with any surrounding whitespace
            // counted in the length.
            return
                !string.IsNullOrWhiteSpace(addressField) &&
                addressField.Length <= 128;
        }

        /// <summary>
        /// Validates a request for a security token's unblock options
        /// </summary>
        /// <param name="request">The unblock options request</param>
        /// <param name="requireIDToken">Whether the identity verification token has to be present</param>
        /// <param name="requireRequesterPin">Whether the unblock request PIN has to be present</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateGetUnblockOptionsRequest(
            ShieldGetUnblockOptionsRequest? request,
            bool requireIDToken = false,
            bool requireRequesterPin = false)
        {
            // The identity token and requester PIN checks are both opt-in through their flags;
            // every other check always runs.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E849]: Unblock options request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(false, "Error [E2015]: Invalid identity verification token");
            }

            if (!Enum.IsDefined(request.AuthenticationType))
            {
                return new APIResultModel(false, "Error [E2016]: Invalid identity authentication type");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) ||
                request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(false, "Error [E2017]: Invalid user principal name");
            }

            if (string.IsNullOrWhiteSpace(request.SerialNumber) ||
                request.SerialNumber.Length > MaximumSupportContactPhoneLength)
            {
                return new APIResultModel(false, "Error [E2018]: Invalid security token serial number");
            }

            // IsUnblockRequesterPin is consulted only when requireRequesterPin is true, so with
            // the default false any PIN value passes.
            if (requireRequesterPin && !IsUnblockRequesterPin(request.RequesterPin))
            {
                return new APIResultModel(false, "Error [E2019]: Invalid unblock request PIN");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a request to get identities
        /// </summary>
        /// <param name="request">The get identities request</param>
        /// <param name="requireIDToken">Whether the identity verification token has to be present</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateGetIdentitiesRequest(
            ShieldGetIdentitiesRequest? request,
            bool requireIDToken = false)
        {
            // When requireIDToken is true, the authentication type is not checked, and the user
            // name is optional but, if present, must be an email address of at most 256
            // characters.
            if (request == null)
            {
                return new APIResultModel(false, "Error [E929]: Get identities request is null");
            }

            if (requireIDToken && !FormatCheckerService.IsGuid(request.IDToken))
            {
                return new APIResultModel(false, "Error [E930]: Invalid identity verification token");
            }

            // Without an identity token only None and AdminBootstrap are accepted; with one, any
            // authentication type passes this step.
            var isValidAuthenticationType =
                request.AuthenticationType == IdentityAuthenticationType.None ||
                request.AuthenticationType == IdentityAuthenticationType.AdminBootstrap;
            if (!requireIDToken && !isValidAuthenticationType)
            {
                return new APIResultModel(false, "Error [E931]: Invalid identity authentication type");
            }

            // AdminBootstrap without an identity token needs a user name, while the other accepted
            // cases allow it to be blank. For example, requireIDToken false with AdminBootstrap
            // and UserName "" gives E932, while None with a blank name passes.
            var missingUserNameForBootstrap = !requireIDToken  &&
                                              request.AuthenticationType == IdentityAuthenticationType.AdminBootstrap &&
                                              string.IsNullOrWhiteSpace(request.UserName);

            // A blank user name never counts as an invalid email here, so the two failure reasons
            // below can share one error code without overlapping.
            var isInvalidEmail =
                !string.IsNullOrWhiteSpace(request.UserName) &&
                (request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()));

            if (missingUserNameForBootstrap || isInvalidEmail)
            {
                return new APIResultModel(false, "Error [E932]: Invalid user principal name");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates an identity verification token request
        /// </summary>
        /// <param name="request">The verification token request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateIdentityVerificationTokenRequest(
            IdentityVerificationTokenRequest? request)
        {
            // A null request and a malformed token share E749, so the message does not tell the
            // two apart.
            if (request == null || !FormatCheckerService.IsGuid(request.Token))
            {
                return new APIResultModel(false, "Error [E749]: Invalid verification token");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a poll for the status of an identity verification session
        /// </summary>
        /// <param name="request">The verification session status request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateIdentityVerificationStatusRequest(
            IdentityVerificationStatusRequest? request)
        {
            // SessionID and PollSecret must both be GUIDs. A null request is reported under the
            // session ID error, and the poll secret is checked only after the session ID passes.
            if (request == null || !FormatCheckerService.IsGuid(request.SessionID))
            {
                return new APIResultModel(false, "Error [E747]: Invalid verification session ID");
            }

            if (!FormatCheckerService.IsGuid(request.PollSecret))
            {
                return new APIResultModel(false, "Error [E2445]: Invalid verification poll secret");
            }

            return new APIResultModel(true);
        }

        /// <summary>
        /// Validates a request to get the security tokens issued to a user
        /// </summary>
        /// <param name="request">The get user security tokens request</param>
        /// <returns>Validation result</returns>
        public static APIResultModel ValidateGetUserSecurityTokensRequest(
            ShieldGetUserSecurityTokensRequest? request)
        {
            if (request == null)
            {
                return new APIResultModel(false, "Error [E2103]: Get user security tokens request is null");
            }

            // The subscription is checked before the user name, so a request that is wrong in both
            // reports E2104.
            if (!FormatCheckerService.IsGuid(request.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E2104]: Invalid subscription ID");
            }

            if (string.IsNullOrWhiteSpace(request.UserName) || request.UserName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserName.Trim()))
            {
                return new APIResultModel(false, "Error [E2105]: Invalid user principal name");
            }

            return new APIResultModel(true);
        }
    }
}
