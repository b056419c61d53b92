/*
 * Checks incoming request models for certificates, local users, local servers, network profiles
 * and onboarding before they are used, and normalizes MAC address strings. Each validator runs its
 * checks in a fixed order and returns an APIResultModel carrying the first failing check's coded
 * message, or success once every check passes. The MAC helpers report failure through a bool or an
 * exception instead. Several validators reuse another as a first stage or as their final step, so
 * request-specific fields are only checked once the shared rules hold. The class holds no mutable
 * state beyond its constant limits and source-generated regular expressions, but two validators
 * write to the model they are checking.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SSHManWeb.Shared.Models;
using static System.Text.RegularExpressions.Regex;

namespace SSHManWeb.Shared.Services
{
    public static partial class ObjectValidationService {
        /// <summary>
        /// Upper bounds for certificate requests; the request limit is compared against the PEM
        /// text's string length, and the EKU and subject alternative name limits are item counts.
        /// </summary>
        public const int MaxCertificateRequestLength = 10000;
        public const int MaxCertificateTagsLength = 512;
        public const int MaxCertificateEKUCount = 20;
        public const int MaxCertificateSubjectNameLength = 1024;
        public const int MaxCertificateSubjectAltNameCount = 100;
        private const int MaxMDMCredentialLength = 512;
        private const int MaxMDMProviderURLLength = 2048;

        /// <summary>
        /// Limits and fixed result messages for support chat requests, kept public so other code
        /// can check against the same values and messages.
        /// </summary>
        public const int MaximumSupportChatPageUrlLength = 2048;
        public const int MaximumSupportChatLocaleLength = 35;
        public const int MaximumSupportChatBotProtectionTokenLength = 4096;
        public const int MaximumSupportChatNameLength = 256;
        public const int MaximumSupportChatEmailLength = 256;
        public const int MaximumSupportContactPhoneLength = 64;
        public const int MaximumSupportChatToolNameLength = 256;
        public const int MaximumSupportChatRatingCommentLength = 2000;
        public const string SupportChatStartRequestNullMessage = "Chat start request cannot be null";
        public const string SupportChatStartRequestValidMessage = "Chat start request is valid";
        public const string SupportChatUnknownProductMessage = "Product is not a known support product";
        public const string SupportChatLocaleMessage = "Locale must be empty or a language tag such as en-US";
        public const string SupportChatTextNullMessage = "Message text cannot be null";
        public const string SupportChatAttachmentIDsNullMessage = "Attachment IDs cannot be null";
        public const string SupportChatAttachmentIDMessage = "Every attachment ID must be a valid GUID";
        public const string SupportChatDuplicateAttachmentMessage = "The same attachment can't be sent twice";

        /// <summary>
        /// Limits and the missing-request message for customer emails sent from support.
        /// </summary>
        public const int MaximumSupportCustomerEmailToAddresses = 10;
        public const int MaximumSupportCustomerEmailCcAddresses = 1;
        public const int MaximumSupportCustomerEmailSubjectLength = 256;
        public const int MaximumSupportCustomerEmailToolNameLength = 100;
        public const int MaximumSupportCustomerEmailHtmlBodyLength = 524288;
        public const string SupportCustomerEmailRequestNullMessage = "The email request is missing";

        /// <summary>
        /// Matches a PEM armor line such as "-----BEGIN CERTIFICATE REQUEST-----": five dashes,
        /// letters or spaces, then five dashes.
        /// </summary>
        [GeneratedRegex(@"-----[a-z A-Z]+-----")]
        private static partial Regex CertificateHeader();
        /// <summary>
        /// Matches any run of whitespace, including line breaks inside PEM text.
        /// </summary>
        [GeneratedRegex(@"\s+")]
        private static partial Regex CertificateNewLine();
        /// <summary>
        /// Matches a pair written as an optional lowercase "prefix:", a lowercase name, then "=" or
        /// "*", then a non-empty value; group 1 is the prefix, group 2 the name and group 3 the
        /// value.
        /// </summary>
        [GeneratedRegex(@"^([a-z\-]+\:)?([a-z\-]+)[=\*](.+)$")]
        private static partial Regex CiscoAVPairRegex();
        /// <summary>
        /// Accepts a dotted OID whose first arc is 0, 1 or 2 followed by at least one more numeric
        /// arc, such as "1.3.6.1.5.5.7.3.2"; a lone "1" fails.
        /// </summary>
        [GeneratedRegex(@"^[0-2](\.[0-9]+)+$")]
        private static partial Regex OidRegex();
        /// <summary>
        /// Splits a string of exactly 12 characters into six pairs; any other length does not
        /// match.
        /// </summary>
        [GeneratedRegex(@"^(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})$")]
        private static partial Regex MacAddressByteMatchRegex();
        /// <summary>
        /// Accepts 1 to 58 letters, digits or hyphens that start and end with a letter or digit, so
        /// "a", "a-1" pass and "-a" or "a-" fail.
        /// </summary>
        [GeneratedRegex(@"^[A-Za-z0-9](?:[A-Za-z0-9\-]{0,56}[A-Za-z0-9])?$")]
        private static partial Regex CyretroConnectVLANRegex();
        /// <summary>
        /// Only a 12-character input matches, so "AABBCCDDEEFF" becomes "AA:BB:CC:DD:EE:FF" while
        /// any other length comes back unchanged.
        /// </summary>
        public static string PrettyMacAddress(string mac)
        {
            // Add ':' after each 2 characters
            return MacAddressByteMatchRegex().Replace(mac, "$1:$2:$3:$4:$5:$6");
        }

        /// <summary>
        /// Accepts six hex pairs each optionally followed by ':' or '-' (so separators may be mixed
        /// or left out), or three dot-separated groups of four hex digits.
        /// </summary>
        [GeneratedRegex(@"^((([0-9A-Fa-f]{2}[:-]?){5}[0-9A-Fa-f]{2})|(([0-9A-Fa-f]{4}\.){2}[0-9A-Fa-f]{4}))$")]
        private static partial Regex MacAddressFormatRegex();
        [GeneratedRegex(@"^https?://", RegexOptions.IgnoreCase)]
        private static partial Regex LeadingHttpSchemeRegex();

        /// <summary>
        /// On success normalizedMac holds only the upper-cased hex digits with every delimiter
        /// removed, e.g. "aa-bb-cc-dd-ee-ff" and "aabb.ccdd.eeff" both give "AABBCCDDEEFF".
        /// </summary>
        public static bool TryCreateMacAddressBytes(string mac, out string normalizedMac) {
            normalizedMac = string.Empty;
            // A null input counts as success and leaves normalizedMac as the empty string set just
            // above.
            if (mac == null) {
                return true;
            }
            // The delimiter is chosen by the first test that matches, in the order '-', ':', '.';
            // a string holding two kinds of delimiter is judged by the earlier one, and the other
            // character then fails in the loop below.
            char? delimiter = null;
            int segmentLength;
            if (mac.Contains('-')) {
                // Pairs separated by '-' make the length one short of a multiple of three, e.g. 17
                // characters for "AA-BB-CC-DD-EE-FF" since 17 + 1 = 18.
                if ((mac.Length + 1) % 3 != 0) {
                    return false;
                }

                delimiter = '-';
                segmentLength = 2;
            } else if (mac.Contains(':')) {
                delimiter = ':';
                if (!TryGetMacAddressSegmentLength(mac, ':', out segmentLength) || (segmentLength != 2 && segmentLength != 4))
                    return false;
            } else if (mac.Contains('.')) {
                delimiter = '.';
                if (!TryGetMacAddressSegmentLength(mac, '.', out segmentLength) || segmentLength != 4) {
                    return false;
                }
            } else {
                // Without any delimiter the whole string is treated as one segment, so the only
                // length rule is an even count; an empty string passes and yields an empty result.
                if ((mac.Length % 2) != 0) {
                    return false;
                }

                segmentLength = mac.Length;
            }

            // Each character must be a hex digit or the chosen delimiter placed exactly where a
            // segment is full; anything else ends with false.
            var result = new System.Text.StringBuilder(mac.Length);
            var digitsInSegment = 0;
            foreach (char character in mac) {
                if (char.IsAsciiHexDigit(character)) {
                    // A digit arriving when the current segment already has segmentLength digits
                    // means the segment is too long, e.g. "AAA-BB-..." fails on the third 'A'.
                    if (digitsInSegment >= segmentLength) {
                        return false;
                    }

                    result.Append(char.ToUpperInvariant(character));
                    digitsInSegment += 1;
                    continue;
                }

                // A delimiter is only accepted right after a full segment, which rejects leading,
                // doubled or misplaced delimiters; in the no-delimiter case delimiter is null, so
                // no character ever equals it.
                if (character == delimiter && digitsInSegment == segmentLength) {
                    digitsInSegment = 0;
                    continue;
                }

                // Any other character, including spaces and a delimiter of a different kind,
                // rejects the input.
                return false;
            }

            // The loop never checks the last segment's length, so it is checked here;
            // "AA:BB:CC:DD:EE:F" fails because the final segment holds one digit.
            if (digitsInSegment < segmentLength) {
                return false;
            }

            normalizedMac = result.ToString();
            return true;
        }

        /// <summary>
        /// Takes the segment length from the index of the first delimiter, checks that every later
        /// delimiter falls after a whole number of segments, and requires the segments to total 12
        /// hex digits.
        /// </summary>
        private static bool TryGetMacAddressSegmentLength(string mac, char delimiter, out int segmentLength) {
            segmentLength = -1;
            int segments = 1;
            int delimitedLength = 0;
            // Only delimiter positions are inspected; whether the characters between them are hex
            // digits and whether each segment is exactly full is left to the caller's loop.
            for (int i = 0; i < mac.Length; i += 1) {
                if (mac[i] != delimiter) {
                    continue;
                }

                // The first delimiter's index equals the number of digits before it, so
                // "AABB:CCDD:EEFF" gives a segment length of 4.
                if (delimitedLength == 0) {
                    delimitedLength = i;
                } else if ((i - (segments - 1)) % delimitedLength != 0) {
                    return false;
                }
                segments += 1;
            }

            // For "AABB:CCDD:EEFF" this is 3 * 4 = 12, and for "AA:BB:CC:DD:EE:FF" it is 6 * 2 =
            // 12; input with no delimiter, or only a leading one, keeps delimitedLength at 0 and
            // fails here.
            if (segments * delimitedLength != 12)
                return false;

            segmentLength = delimitedLength;
            return true;
        }

        /// <summary>
        /// Throwing counterpart of TryCreateMacAddressBytes; a null input still returns the empty
        /// string rather than throwing.
        /// </summary>
        public static string CreateMacAddressBytes(string mac) {
            if (!TryCreateMacAddressBytes(mac, out string normalized)) {
                throw new UserErrorInformationException("Invalid MAC address format");
            }

            return normalized;
        }

        /// <summary>
        /// Checks run in order (parent CA ID, parent PEM, issuing CA ID, issuing PEM) and the first
        /// failure is returned.
        /// </summary>
        public static APIResultModel ValidateCACreateRequest(EZCAShieldCAsCreatedModel ca, bool externalRoot)
        {
            if (ca == null)
            {
                return new APIResultModel(false, "Error [E87]: CA Shield CA is null");
            }
            // For an external root the parent ID is cleared on the caller's model before any other
            // check, so the model stays changed even if a later check fails.
            if (externalRoot)
            {
                ca.ParentCAID = string.Empty;
            }
            else
            {
                // Without an external root the parent CA ID must parse as a GUID.
                if (!FormatCheckerService.IsGuid(ca.ParentCAID))
                {
                    return new APIResultModel(false, "Error [E88]: CA Parent CA ID is not valid");
                }
            }
            // Both PEM fields only have to be non-blank here; their contents are not parsed.
            if (string.IsNullOrWhiteSpace(ca.ParentPEM))
            {
                return new APIResultModel(false, "Error [E109]: Parent PEM is empty");
            }
            if (!FormatCheckerService.IsGuid(ca.IssuingCAID))
            {
                return new APIResultModel(false, "Error [E108]: CA Issuing CA ID is not valid");
            }
            if (string.IsNullOrWhiteSpace(ca.IssuingPEM))
            {
                return new APIResultModel(false, "Error [E107]: Issuing PEM is empty");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Subscription ID must be a GUID, the network profile ID is optional, and the CSR must be
        /// present, within MaxCertificateRequestLength and accepted by ValidateCertificate.
        /// </summary>
        public static APIResultModel ValidateShieldRadSecCertificateRequest(ShieldRadSecCertificateRequestModel request) {
            if (request == null) {
                return new APIResultModel(false, "Error [E581]: Invalid RadSec certificate request");
            }
            if (!FormatCheckerService.IsGuid(request.SubscriptionID)) {
                return new APIResultModel(false, "Error [E578]: Invalid subscription ID");
            }
            // PolicyID passes when blank or a GUID, so leaving out the network profile is allowed.
            if (!(string.IsNullOrWhiteSpace(request.PolicyID) || FormatCheckerService.IsGuid(request.PolicyID))) {
                return new APIResultModel(false, "Error [E579]: Invalid network profile ID");
            }
            if (string.IsNullOrWhiteSpace(request.CertificateRequestPEM)) {
                return new APIResultModel(false, "Error [E585]: A certificate signing request is required");
            }
            // The length limit is enforced before ValidateCertificate, so the format check only
            // sees input of at most 10000 characters.
            if (request.CertificateRequestPEM.Length > MaxCertificateRequestLength) {
                return new APIResultModel(false, "Error [E582]: The certificate signing request is too long");
            }
            // Only the Success flag of ValidateCertificate is used; its message is replaced by
            // E583.
            if (!ValidateCertificate(request.CertificateRequestPEM).Success) {
                return new APIResultModel(false, "Error [E583]: Invalid certificate signing request, only base64 encoded certificate signing requests are supported");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Username and password are required on every write; the stricter username shape rule
        /// applies only when isNewUser is true, so an existing name that fails it can still be
        /// saved.
        /// </summary>
        public static APIResultModel ValidateShieldLocalUserWriteModel(ShieldLocalUserWriteModel user, bool isNewUser)
        {
            if (user == null) {
                return new APIResultModel(false, "Error [E9914]: Invalid local user");
            }
            if (!FormatCheckerService.IsGuid(user.SubscriptionID)) {
                return new APIResultModel(false, "Error [E9915]: Invalid subscription ID");
            }
            if (string.IsNullOrWhiteSpace(user.Username)) {
                return new APIResultModel(false, "Error [E9916]: A username is required");
            }
            // For a new user IsWellFormedLocalUsername must accept the name, whose rules the E9917
            // message states.
            if (isNewUser && !FormatCheckerService.IsWellFormedLocalUsername(user.Username)) {
                return new APIResultModel(false, "Error [E9917]: A username is at most 128 characters, without control or formatting characters or surrounding spaces");
            }
            // A password made only of whitespace is rejected just like a missing one.
            if (string.IsNullOrWhiteSpace(user.Password)) {
                return new APIResultModel(false, "Error [E9918]: A password is required");
            }
            // The cap counts UTF-16 characters, so a 401-character password fails even if it is
            // otherwise valid.
            if (user.Password.Length > 400) {
                return new APIResultModel(false, "Error [E9919]: The password is at most 400 characters");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// The shape rules above, plus the collision check against the stored username. When the sent
        /// name is not the same local username as the stored one, the write is not an update of the
        /// stored user - it is a rejection. Pass null as the stored username to check a name that does
        /// not exist yet.
        /// </summary>
        public static APIResultModel ValidateShieldLocalUserWriteForStoredUser(ShieldLocalUserWriteModel user, string storedUsername)
        {
            // A null stored username is treated as a new user, which turns on the username shape
            // rule.
            var shape = ValidateShieldLocalUserWriteModel(user, storedUsername == null);
            // Shape failures are returned unchanged, and with no stored user there is nothing to
            // compare against.
            if (!shape.Success || storedUsername == null) {
                return shape;
            }
            // When IsSameLocalUsername accepts the pair, the successful shape result is returned
            // as is.
            if (FormatCheckerService.IsSameLocalUsername(storedUsername, user.Username)) {
                return shape;
            }
            // The rejection quotes both names through QuoteLocalUsername and appends advice chosen
            // by which of the two names is well formed.
            return new APIResultModel(false,
                "Error [E9920]: This location holds the user as " + FormatCheckerService.QuoteLocalUsername(storedUsername) + ", which it cannot tell apart from " + FormatCheckerService.QuoteLocalUsername(user.Username) + ". " +
                GetIndistinguishableLocalUsernamesAdvice(storedUsername, user.Username));
        }

        /// <summary>
        /// Picks one of four advice texts from whether each name passes IsWellFormedLocalUsername:
        /// both, only the stored one, only the sent one, or neither.
        /// </summary>
        private static string GetIndistinguishableLocalUsernamesAdvice(string storedUsername, string sentUsername)
        {
            bool storedWellFormed = FormatCheckerService.IsWellFormedLocalUsername(storedUsername);
            bool sentWellFormed = FormatCheckerService.IsWellFormedLocalUsername(sentUsername);
            // With both names well formed neither is preferred, so the user is told to remove one
            // or make the new name differ more.
            if (storedWellFormed && sentWellFormed) {
                return "Delete whichever of the two you do not need, then save again; to keep both, give the new user a name that differs by more than case, width, spaces or hidden characters";
            }
            // Only the stored name is well formed, so the sent name is the one to drop.
            if (storedWellFormed) {
                return "Delete " + FormatCheckerService.QuoteLocalUsername(sentUsername) + " and use " + FormatCheckerService.QuoteLocalUsername(storedUsername) + " instead";
            }
            // Only the sent name is well formed, so the stored entry is removed and the sent name
            // saved again.
            if (sentWellFormed) {
                return "Delete " + FormatCheckerService.QuoteLocalUsername(storedUsername) + ", then save " + FormatCheckerService.QuoteLocalUsername(sentUsername) + " again";
            }
            // With neither name well formed, both are removed and the user is recreated.
            return "Delete both, then create the user again with a well-formed name";
        }

        /// <summary>
        /// Shared first stage for the custom and smart card validators: tenant and CA IDs must be
        /// GUIDs, subscription ID and CSR only non-blank, and validity not negative.
        /// </summary>
        public static APIResultModel ValidateShieldSimpleCertificateRequest(ShieldSimpleCertificateRequestModel request) {
            if (request == null) {
                return new APIResultModel(false, "Error [E125]: Invalid certificate request");
            }
            if (!FormatCheckerService.IsGuid(request.TenantID)) {
                return new APIResultModel(false, "Error [E126]: Invalid tenant ID");
            }
            if (!FormatCheckerService.IsGuid(request.CAID)) {
                return new APIResultModel(false, "Error [E127]: Invalid CA ID");
            }
            // SubscriptionID is only checked for presence here; the smart card validator adds the
            // GUID check.
            if (string.IsNullOrWhiteSpace(request.SubscriptionID) || string.IsNullOrWhiteSpace(request.CSR)) {
                return new APIResultModel(false, "Error [E128]: SubscriptionID and CSR are required");
            }
            // Zero days passes; only negative values are rejected.
            if (request.ValidityInDays < 0) {
                return new APIResultModel(false, "Error [E507]: The requested validity cannot be negative");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// The rules for one custom network certificate request.
        /// </summary>
        public static APIResultModel ValidateShieldCustomNetworkCertificateRequest(ShieldCustomNetworkCertificateRequestModel request)
        {
            // Unlike the custom request path, no tenant or CA ID is checked; checks run through
            // subscription ID, CSR presence, length and format, and validity before the shared
            // custom fields.
            if (request == null) {
                return new APIResultModel(false, "Error [E586]: Invalid certificate request");
            }
            if (!FormatCheckerService.IsGuid(request.SubscriptionID)) {
                return new APIResultModel(false, "Error [E587]: Invalid subscription ID");
            }
            if (string.IsNullOrWhiteSpace(request.CertificateRequestPEM)) {
                return new APIResultModel(false, "Error [E588]: A certificate signing request is required");
            }
            if (request.CertificateRequestPEM.Length > MaxCertificateRequestLength) {
                return new APIResultModel(false, "Error [E589]: The certificate signing request is too long");
            }
            if (!ValidateCertificate(request.CertificateRequestPEM).Success) {
                return new APIResultModel(false, "Error [E590]: Invalid certificate signing request, only base64 encoded certificate signing requests are supported");
            }
            if (request.ValidityInDays < 0) {
                return new APIResultModel(false, "Error [E591]: The requested validity cannot be negative");
            }

            // The custom fields are checked last, so a request with several faults reports the
            // first of the general checks above.
            return ValidateCustomCertificateFields(request.CertificateTags, request.DomainControllerGUID, request.DomainControllerSID,
                request.EKUs, request.SubjectName, request.SubjectAltNames);
        }

        /// <summary>
        /// Runs the simple request checks first, which also rejects a null request, then applies
        /// the shared custom-field limits.
        /// </summary>
        public static APIResultModel ValidateShieldCustomCertificateRequest(ShieldCustomCertificateRequestModel request) {
            var simpleResult = ValidateShieldSimpleCertificateRequest(request);
            if (!simpleResult.Success) {
                return simpleResult;
            }

            return ValidateCustomCertificateFields(request.CertificateTags, request.DomainControllerGUID, request.DomainControllerSID,
                request.EKUs, request.SubjectName, request.SubjectAltNames);
        }

        /// <summary>
        /// Builds on the simple request checks, so the request is non-null and its CSR non-blank
        /// before the fields below are read.
        /// </summary>
        public static APIResultModel ValidateShieldSmartCardCertificateRequest(ShieldSmartCardCertificateRequestModel request) {
            var simpleResult = ValidateShieldSimpleCertificateRequest(request);
            if (!simpleResult.Success) {
                return simpleResult;
            }

            // Tightens the simple stage's presence check on SubscriptionID to a GUID check.
            if (!FormatCheckerService.IsGuid(request.SubscriptionID)) {
                return new APIResultModel(false, "Error [E801]: Invalid subscription ID");
            }
            if (!FormatCheckerService.IsGuid(request.TemplateID)) {
                return new APIResultModel(false, "Error [E802]: Invalid certificate template ID");
            }
            // CSR length is checked but not its format; it is already known to be non-blank.
            if (request.CSR.Length > MaxCertificateRequestLength) {
                return new APIResultModel(false, "Error [E803]: The certificate signing request is too long");
            }
            // The user principal name must be non-blank, at most 256 characters and accepted by
            // IsEmail.
            if (string.IsNullOrWhiteSpace(request.UserPrincipalName) || request.UserPrincipalName.Length > 256 ||
                !FormatCheckerService.IsEmail(request.UserPrincipalName)) {
                return new APIResultModel(false, "Error [E804]: Invalid user principal name");
            }
            // UserSID is optional; when present it must pass IsSid.
            if (!string.IsNullOrWhiteSpace(request.UserSID) && !FormatCheckerService.IsSid(request.UserSID)) {
                return new APIResultModel(false, "Error [E805]: Invalid user SID");
            }
            // The subject name may be null; its limit here is 2048 characters, not the
            // MaxCertificateSubjectNameLength used for custom requests.
            if (request.SubjectName != null && request.SubjectName.Length > 2048) {
                return new APIResultModel(false, "Error [E806]: The subject name is too long");
            }

            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Needs a GUID CA ID and a thumbprint accepted by IsSha1Thumbprint; nothing else in the
        /// request is checked.
        /// </summary>
        public static APIResultModel ValidateShieldRevokeSmartCardCertificateRequest(ShieldRevokeSmartCardCertificateRequestModel request) {
            if (request == null) {
                return new APIResultModel(false, "Error [E1019]: Revoke smart card certificate request is null");
            }
            if (!FormatCheckerService.IsGuid(request.CAID)) {
                return new APIResultModel(false, "Error [E1020]: Invalid CA ID");
            }
            if (!FormatCheckerService.IsSha1Thumbprint(request.CertificateThumbprint)) {
                return new APIResultModel(false, "Error [E1021]: Invalid certificate thumbprint");
            }

            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Shared limits for custom certificate fields; every field except the subject alternative
        /// names may be null and is then skipped.
        /// </summary>
        private static APIResultModel ValidateCustomCertificateFields(string certificateTags, string domainControllerGUID, string domainControllerSID,
            List<string> ekus, string subjectName, List<X509SubjectAlternativeName> subjectAltNames) {
            if (subjectName != null && subjectName.Length > MaxCertificateSubjectNameLength) {
                return new APIResultModel(false, "Error [E612]: The subject name is too long");
            }
            // Null subject alternative names are rejected while an empty list is accepted, so
            // callers must always send a list.
            if (subjectAltNames == null) {
                return new APIResultModel(false, "Error [E617]: The subject alternative names cannot be null, send an empty list to add none");
            }
            if (subjectAltNames.Count > MaxCertificateSubjectAltNameCount) {
                return new APIResultModel(false, "Error [E613]: Too many subject alternative names requested");
            }

            // The count is checked before the per-item OID scan, so at most 20 entries are ever
            // scanned.
            if (ekus != null && ekus.Count > MaxCertificateEKUCount) {
                return new APIResultModel(false, "Error [E603]: Too many extended key usages requested");
            }
            // A single entry failing IsOid rejects the whole list.
            if (ekus != null && ekus.Exists(eku => !FormatCheckerService.IsOid(eku))) {
                return new APIResultModel(false, "Error [E604]: Invalid extended key usage");
            }

            // Domain controller GUID and SID are optional; each is format-checked only when
            // non-blank.
            if (!string.IsNullOrWhiteSpace(domainControllerGUID) && !FormatCheckerService.IsGuid(domainControllerGUID)) {
                return new APIResultModel(false, "Error [E592]: Invalid domain controller GUID");
            }
            if (!string.IsNullOrWhiteSpace(domainControllerSID) && !FormatCheckerService.IsSid(domainControllerSID)) {
                return new APIResultModel(false, "Error [E593]: Invalid domain controller SID");
            }

            // Tags are limited by total string length, not by the number of tags.
            if (certificateTags != null && certificateTags.Length > MaxCertificateTagsLength) {
                return new APIResultModel(false, "Error [E594]: The certificate tags are too long");
            }

            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Checks tenant and subscription IDs, and the local server ID only when
        /// requireLocalServerID is set, then ends with the settings checks.
        /// </summary>
        public static APIResultModel ValidateShieldLocalServer(ShieldLocalServerModel localServer, bool requireLocalServerID) {
            if (localServer == null) {
                return new APIResultModel(false, "Error [E443]: A local server is required");
            }
            if (!FormatCheckerService.IsGuid(localServer.TenantID)) {
                return new APIResultModel(false, "Error [E444]: Invalid tenant ID");
            }
            if (!FormatCheckerService.IsGuid(localServer.SubscriptionID)) {
                return new APIResultModel(false, "Error [E445]: Invalid subscription ID");
            }
            // When requireLocalServerID is false, LocalServerID is not looked at, whatever it
            // holds.
            if (requireLocalServerID && !FormatCheckerService.IsGuid(localServer.LocalServerID)) {
                return new APIResultModel(false, "Error [E446]: Invalid local server ID");
            }
            // The settings result becomes the overall result; its own null check cannot fire here
            // because localServer was checked above.
            return ValidateShieldLocalServerSettings(localServer);
        }

        /// <summary>
        /// Public entry for checking only the settings part of a local server model, unpacking its
        /// fields for ValidateLocalServerSettings.
        /// </summary>
        public static APIResultModel ValidateShieldLocalServerSettings(ShieldLocalServerModel localServer) {
            if (localServer == null) {
                return new APIResultModel(false, "Error [E504]: A local server is required");
            }
            return ValidateLocalServerSettings(localServer.EntraIDApplication, localServer.FriendlyName, localServer.ApplicationInsightsConnectionString,
                localServer.CertificateExpirationInDays, localServer.DatabaseCacheDurationInMinutes, localServer.AuthenticationCacheDurationInMinutes);
        }

        /// <summary>
        /// Enforces a GUID application ID, length caps on two strings and minimums for three
        /// durations; none of the durations has an upper bound.
        /// </summary>
        public static APIResultModel ValidateLocalServerSettings(string entraIDApplication, string friendlyName, string applicationInsightsConnectionString,
            int certificateExpirationInDays, int databaseCacheDurationInMinutes, int authenticationCacheDurationInMinutes) {
            if (!FormatCheckerService.IsGuid(entraIDApplication)) {
                return new APIResultModel(false, "Error [E447]: The Entra ID application ID must be a valid application ID");
            }
            // friendlyName and applicationInsightsConnectionString are read without a null check,
            // so callers must pass non-null strings; empty strings pass.
            if (friendlyName.Length > 128) {
                return new APIResultModel(false, "Error [E448]: The friendly name cannot be longer than 128 characters");
            }
            if (applicationInsightsConnectionString.Length > 256) {
                return new APIResultModel(false, "Error [E449]: The Application Insights connection string cannot be longer than 256 characters");
            }
            // Minimums are inclusive: 12 days, 10 minutes and 5 minutes all pass, one less fails.
            if (certificateExpirationInDays < 12) {
                return new APIResultModel(false, "Error [E450]: The certificate lifetime must be at least 12 days");
            }
            if (databaseCacheDurationInMinutes < 10) {
                return new APIResultModel(false, "Error [E451]: The database cache duration must be at least 10 minutes");
            }
            if (authenticationCacheDurationInMinutes < 5) {
                return new APIResultModel(false, "Error [E452]: The authentication cache duration must be at least 5 minutes");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Tenant and policy IDs must be GUIDs, while the subscription ID only has to be non-blank.
        /// </summary>
        public static APIResultModel ValidateDBShieldNetworkProfile(DBShieldNetworkProfile networkProfile)
        {
            if (networkProfile == null)
            {
                return new APIResultModel(false, "Error [E152]: Invalid network profile");
            }
            if (!FormatCheckerService.IsGuid(networkProfile.TenantID))
            {
                return new APIResultModel(false, "Error [E153]: Invalid tenant ID");
            }
            if (string.IsNullOrWhiteSpace(networkProfile.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E154]: Subscription ID is required");
            }
            if (!FormatCheckerService.IsGuid(networkProfile.PolicyID))
            {
                return new APIResultModel(false, "Error [E155]: Invalid policy ID");
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Both IDs are always checked and MDM selections are always validated last; network
        /// profile and external CA checks are switched by the flags, and requireSSID is passed
        /// through to each profile check.
        /// </summary>
        public static APIResultModel ValidateNetworkOnboardingObject(
            NetworkingOnboardingModel networkOnboarding, bool validatePolicies = true, bool validateExternalCA = false, bool requireSSID = true
        )
        {
            if (networkOnboarding == null)
            {
                return new APIResultModel(false, "Error [E38]: Network Onboarding is null");
            }
            // The GUID test alone would also reject blank input; the E39 and E65 messages say
            // "empty" but cover any non-GUID value too.
            if (string.IsNullOrWhiteSpace(networkOnboarding.SubscriptionID) || !FormatCheckerService.IsGuid(networkOnboarding.SubscriptionID))
            {
                return new APIResultModel(false, "Error [E39]: Subscription ID is empty");
            }
            if (string.IsNullOrWhiteSpace(networkOnboarding.ProfileID) || !FormatCheckerService.IsGuid(networkOnboarding.ProfileID))
            {
                return new APIResultModel(false, "Error [E65]: Profile ID is empty");
            }
            // Windows Hello on premises implies on-premises infrastructure, so the flag is forced
            // on the caller's model before any later check can return.
            if (networkOnboarding.OnPremWindowsHello)
            {
                networkOnboarding.OnPremInfra = true;
            }
            if (validatePolicies)
            {
                // With validatePolicies on, RadiusPolicies must be non-null and hold at least one
                // profile.
                if (networkOnboarding.RadiusPolicies.Count == 0)
                {
                    return new APIResultModel(false, "Error [E40]: Please add at least one network profile to proceed with onboarding");
                }
                // Each profile is checked by ValidateNetworkProfile with true as its second
                // argument, and the first failure is returned without checking the rest.
                foreach (var radiusPolicy in networkOnboarding.RadiusPolicies) {
                    var result = ValidateNetworkProfile(radiusPolicy, true, requireSSID);
                    if (!result.Success)
                    {
                        return result;
                    }
                }
            }
            // The onboarding model is passed as the external CA source, so its PEM and issuing CA
            // fields go through the same checks as a standalone external CA.
            if (validateExternalCA)
            {
                var externalCAResult = ValidateExternalCACertificates(networkOnboarding);
                if (!externalCAResult.Success)
                {
                    return externalCAResult;
                }
            }
            // When everything above passes, the MDM selection result is the overall result.
            return ValidateShieldMDMSelections(networkOnboarding.SelectedMDMs);
        }

        /// <summary>
        /// Applies the same PEM and issuing CA checks as ValidateCACreateRequest, without a parent
        /// CA ID check and without changing the model.
        /// </summary>
        public static APIResultModel ValidateExternalCACertificates(IExternalCAOnboardingModel externalCA)
        {
            if (externalCA == null)
            {
                return new APIResultModel(false, "Error [E641]: External CA details are null");
            }
            // Both PEMs are only checked for being non-blank; their contents are not parsed.
            if (string.IsNullOrWhiteSpace(externalCA.ParentPEM))
            {
                return new APIResultModel(false, "Error [E89]: Parent PEM is empty");
            }
            if (!FormatCheckerService.IsGuid(externalCA.IssuingCAID))
            {
                return new APIResultModel(false, "Error [E90]: CA Issuing CA ID is not valid");
            }
            if (string.IsNullOrWhiteSpace(externalCA.IssuingPEM))
            {
                return new APIResultModel(false, "Error [E91]: Issuing PEM is empty");
            }

            return new APIResultModel(true, "Success");
        }
    }
}
