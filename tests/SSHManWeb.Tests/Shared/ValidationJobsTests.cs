/*
 * Exercises the shared validation layer: ObjectValidationService's request validators and its MAC,
 * PUK and management-key helpers, FormatCheckerService's string checks, and the IsGuid data
 * annotation. Most assertions pass a validator's APIResultModel through the Code helper, which
 * turns success into null and failure into the first "E" code found in the message. The tests can
 * then compare error codes instead of full text. Many tests change one field on a model that
 * already passed and expect a new code, which also fixes the order in which a validator reports
 * its errors. Some tests also check the trimming and case normalization that validators write back
 * into the model.
 */
using System.ComponentModel.DataAnnotations;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Tests.Shared;

/// <summary>
/// The public validators of ObjectValidationService, FormatCheckerService and IsGuidAttribute.
/// </summary>
public class ValidationJobsTests
{
    /// <summary>
    /// A fresh GUID string for each test run, shared by every test. It fills any subscription,
    /// tenant, CA, template or profile field that has to parse as a GUID.
    /// </summary>
    private static readonly string Subscription = Guid.NewGuid().ToString();
    /// <summary>
    /// An ordinary address-shaped user principal name, used wherever a validator needs a
    /// well-formed user name.
    /// </summary>
    private const string User = "ada@contoso.com";

    /// <summary>
    /// Maps a result to null on success, otherwise to the first bracketed code in the message. For
    /// example, "x Error [E12]: a [E99]" gives "E12". If the message has no code, the raw message
    /// is returned, so an uncoded failure still fails an Assert.Null.
    /// </summary>
    private static string? Code(APIResultModel result) => result.Success ? null : FormatCheckerService.GetErrorCode(result.Message) ?? result.Message;

    /// <summary>
    /// The accepted spellings are colon pairs, colon or dot groups of four, dash pairs and bare
    /// hex. The rejected ones are a short final octet, mixed separators, dots at the wrong group
    /// boundaries, eleven digits and non-hex letters.
    /// </summary>
    [Theory]
    [InlineData("aa:bb:cc:dd:ee:ff", "AABBCCDDEEFF")]
    [InlineData("AABB.CCDD.EEFF", "AABBCCDDEEFF")]
    [InlineData("aabb:ccdd:eeff", "AABBCCDDEEFF")]
    [InlineData("AA-BB-CC-DD-EE-FF", "AABBCCDDEEFF")]
    [InlineData("aabbccddeeff", "AABBCCDDEEFF")]
    [InlineData("AA:BB:CC:DD:EE:F", null)]
    [InlineData("AA:BB-CC:DD:EE:FF", null)]
    [InlineData("AABBC.CDDE.EFF0", null)]
    [InlineData("AABBCCDDEEF", null)]
    [InlineData("GG:BB:CC:DD:EE:FF", null)]
    public void MacAddresses(string mac, string? normalized)
    {
        // The Try form reports success through its return value and hands back the normalized
        // text. On failure that text is the empty string rather than null.
        Assert.Equal(normalized != null, ObjectValidationService.TryCreateMacAddressBytes(mac, out string result));
        // Every accepted spelling normalizes to the same twelve upper-case hex digits, e.g.
        // "aabb:ccdd:eeff" becomes "AABBCCDDEEFF".
        Assert.Equal(normalized ?? string.Empty, result);
        if (normalized != null)
        {
            // Round trip: the throwing parser plus PrettyMacAddress turns any accepted spelling
            // back into colon-separated upper-case pairs.
            Assert.Equal("AA:BB:CC:DD:EE:FF", ObjectValidationService.PrettyMacAddress(ObjectValidationService.CreateMacAddressBytes(mac)));
        }
        else
        {
            // The non-Try parser signals bad input with UserErrorInformationException instead of a
            // result object.
            Assert.Throws<UserErrorInformationException>(() => ObjectValidationService.CreateMacAddressBytes(mac));
        }
    }

    [Fact]
    public void MacAddressFormatAndNull()
    {
        // Null is treated as an absent address: the Try form succeeds and yields an empty string,
        // unlike malformed text, which returns false.
        Assert.True(ObjectValidationService.TryCreateMacAddressBytes(null!, out string none));
        Assert.Equal(string.Empty, none);
        // ValidateMacAddress accepts the lower-case dotted form but rejects a two-octet fragment.
        Assert.True(ObjectValidationService.ValidateMacAddress("aabb.ccdd.eeff").Success);
        Assert.False(ObjectValidationService.ValidateMacAddress("aa:bb").Success);
    }

    [Fact]
    public void CertificateRequestsAndLocalUsers()
    {
        string csr = TestCertificates.CsrPem();
        // A dotted OID in EKUs with an empty SubjectAltNames list is the passing baseline. Each
        // later change adds one new fault on top of the ones already present.
        var custom = new ShieldCustomNetworkCertificateRequestModel { SubscriptionID = Subscription, CertificateRequestPEM = csr, EKUs = ["1.3.6.1.5.5.7.3.2"], SubjectAltNames = [] };
        Assert.Null(Code(ObjectValidationService.ValidateShieldCustomNetworkCertificateRequest(custom)));
        // A named usage instead of a dotted OID is rejected with E604.
        custom.EKUs = ["client-auth"];
        Assert.Equal("E604", Code(ObjectValidationService.ValidateShieldCustomNetworkCertificateRequest(custom)));
        custom.EKUs = null!;
        custom.SubjectAltNames = null!;
        // With both lists null the result is E617.
        Assert.Equal("E617", Code(ObjectValidationService.ValidateShieldCustomNetworkCertificateRequest(custom)));
        // One character over MaxCertificateRequestLength gives E589 even though the null lists are
        // still present, so the length check is reported first.
        custom.CertificateRequestPEM = new string('A', ObjectValidationService.MaxCertificateRequestLength + 1);
        Assert.Equal("E589", Code(ObjectValidationService.ValidateShieldCustomNetworkCertificateRequest(custom)));

        // The smart-card request uses the shared GUID for every ID field. The SID has the full
        // sub-authority chain, which IsSid accepts.
        var simple = new ShieldSmartCardCertificateRequestModel { TenantID = Subscription, CAID = Subscription, SubscriptionID = Subscription, TemplateID = Subscription, CSR = csr, UserPrincipalName = User, UserSID = "S-1-5-21-1-2-3-1001" };
        Assert.Null(Code(ObjectValidationService.ValidateShieldSmartCardCertificateRequest(simple)));
        // "S-1-5" has too few sub-authorities and is refused with E805, matching the IsSid case in
        // FormatChecks.
        simple.UserSID = "S-1-5";
        Assert.Equal("E805", Code(ObjectValidationService.ValidateShieldSmartCardCertificateRequest(simple)));
        // A negative validity wins over the still-bad SID, so E507 is reported before E805.
        simple.ValidityInDays = -1;
        Assert.Equal("E507", Code(ObjectValidationService.ValidateShieldSmartCardCertificateRequest(simple)));

        var localUser = new ShieldLocalUserWriteModel { SubscriptionID = Subscription, Username = "Ada", Password = "secret" };
        // The stored name "ada" matches the submitted "Ada", so the comparison ignores case, as
        // IsSameLocalUsername confirms below.
        Assert.Null(Code(ObjectValidationService.ValidateShieldLocalUserWriteForStoredUser(localUser, "ada")));
        // A stored user with a different name gives E9920.
        Assert.Equal("E9920", Code(ObjectValidationService.ValidateShieldLocalUserWriteForStoredUser(localUser, "bob")));
        localUser.Username = " Ada";
        // A leading space is rejected with E9917 before the stored name is used, so even a null
        // stored name does not reach the comparison.
        Assert.Equal("E9917", Code(ObjectValidationService.ValidateShieldLocalUserWriteForStoredUser(localUser, null!)));
        localUser.Password = new string('p', 401);
        // A 401-character password fails the plain write validation with E9919.
        Assert.Equal("E9919", Code(ObjectValidationService.ValidateShieldLocalUserWriteModel(localUser, false)));
    }

    [Fact]
    public void CAsLocalServersAndOnboarding()
    {
        // ParentCAID is not a GUID. The boolean decides whether that is an error or tolerated.
        var ca = new EZCAShieldCAsCreatedModel { ParentCAID = "not-a-guid", ParentPEM = "P", IssuingCAID = Subscription, IssuingPEM = "I" };
        // With false, the non-GUID parent ID is rejected as E88.
        Assert.Equal("E88", Code(ObjectValidationService.ValidateCACreateRequest(ca, false)));
        Assert.Null(Code(ObjectValidationService.ValidateCACreateRequest(ca, true)));
        Assert.Equal(string.Empty, ca.ParentCAID);
        // An onboarding object with a non-GUID IssuingCAID gives E90 from the external-CA check.
        Assert.Equal("E90", Code(ObjectValidationService.ValidateExternalCACertificates(new NetworkingOnboardingModel { ParentPEM = "P", IssuingCAID = "x" })));

        // Everything else stays fixed, and lowering the fourth argument from 12 to 11 turns
        // success into E450.
        Assert.Null(Code(ObjectValidationService.ValidateLocalServerSettings(Subscription, "Branch", "", 12, 10, 5)));
        Assert.Equal("E450", Code(ObjectValidationService.ValidateLocalServerSettings(Subscription, "Branch", "", 11, 10, 5)));
        // A local server carrying only tenant and subscription IDs is refused with E446 when the
        // flag is true.
        Assert.Equal("E446", Code(ObjectValidationService.ValidateShieldLocalServer(new ShieldLocalServerModel { TenantID = Subscription, SubscriptionID = Subscription }, true)));

        // Turning on OnPremWindowsHello alone is the starting point for the onboarding checks.
        var onboarding = new NetworkingOnboardingModel { SubscriptionID = Subscription, ProfileID = Subscription, OnPremWindowsHello = true };
        Assert.Equal("E40", Code(ObjectValidationService.ValidateNetworkOnboardingObject(onboarding)));
        Assert.True(onboarding.OnPremInfra);
        // With validatePolicies false the same object passes.
        Assert.Null(Code(ObjectValidationService.ValidateNetworkOnboardingObject(onboarding, validatePolicies: false)));
        // Indexing SelectedMDMs[0] assumes the list already has an entry after the calls above.
        // Giving that entry a provider URL produces E269.
        onboarding.SelectedMDMs[0].MDMProviderURL = "https://intune.example";
        Assert.Equal("E269", Code(ObjectValidationService.ValidateNetworkOnboardingObject(onboarding, validatePolicies: false)));
    }

    [Fact]
    public void SecurityTokenRegistrationAndReset()
    {
        // A reset request with a 48-character management key is the valid baseline. Each later
        // change adds a fault, and the asserted code shows which fault is reported first.
        var credentials = new ShieldRegisterSecurityTokenCredentialsRequest { UserName = User, SerialNumber = "123", SmartCardReset = true, ManagementKey = new string('a', 48) };
        Assert.Null(Code(ObjectValidationService.ValidateRegisterSecurityTokenCredentialsRequest(credentials)));
        // Requiring an ID token when none is set gives E768.
        Assert.Equal("E768", Code(ObjectValidationService.ValidateRegisterSecurityTokenCredentialsRequest(credentials, requireIDToken: true)));
        credentials.Puk = "12345678";
        // Adding a PUK gives E776.
        Assert.Equal("E776", Code(ObjectValidationService.ValidateRegisterSecurityTokenCredentialsRequest(credentials)));
        credentials.SecurityTokenAttestationCertificatePem = "PEM";
        // Adding a token attestation PEM gives E774, which is reported ahead of the PUK error.
        Assert.Equal("E774", Code(ObjectValidationService.ValidateRegisterSecurityTokenCredentialsRequest(credentials)));
        credentials.ManagementKey = new string('a', 40);
        // A 40-character management key gives E772, reported ahead of both previous faults.
        // ManagementKeyLengths shows 40 is not an accepted length.
        Assert.Equal("E772", Code(ObjectValidationService.ValidateRegisterSecurityTokenCredentialsRequest(credentials)));
        // A bare request with only a user and a one-character serial number gives E777.
        Assert.Equal("E777", Code(ObjectValidationService.ValidateRegisterSecurityTokenCredentialsRequest(new ShieldRegisterSecurityTokenCredentialsRequest { UserName = User, SerialNumber = "1" })));

        // A reset with SmartCardReset set and no certificates passes.
        var reset = new ShieldResetSecurityTokenRequest { UserName = User, SerialNumber = "123", SmartCardReset = true };
        Assert.Null(Code(ObjectValidationService.ValidateResetSecurityTokenRequest(reset)));
        reset.SlotAttestationCertificatePem = new string('x', 8193);
        reset.SecurityTokenAttestationCertificatePem = "PEM";
        // An 8193-character slot attestation PEM plus a token PEM gives E1077.
        Assert.Equal("E1077", Code(ObjectValidationService.ValidateResetSecurityTokenRequest(reset)));
        reset.SmartCardReset = false;
        // Clearing SmartCardReset while the oversize PEM remains yields E3154 instead, so that
        // check runs first.
        Assert.Equal("E3154", Code(ObjectValidationService.ValidateResetSecurityTokenRequest(reset)));

        // The token type is padded with spaces yet still passes, so it is trimmed or compared
        // trimmed.
        var enrollment = new ShieldBeginEnrollmentRequest { UserName = User, SerialNumber = "123", SecurityTokenType = " " + SmartCardTypes.YK5C + " " };
        Assert.Null(Code(ObjectValidationService.ValidateBeginEnrollmentRequest(enrollment)));
        // Casting 42 produces an enum value outside the declared members, and the validator
        // rejects it with E794.
        enrollment.AuthenticationType = (IdentityAuthenticationType)42;
        Assert.Equal("E794", Code(ObjectValidationService.ValidateBeginEnrollmentRequest(enrollment)));
    }

    /// <summary>
    /// Builds a single-token registration with the shared subscription, serial "AB12", the given
    /// type and an optional management key.
    /// </summary>
    private static ShieldRegisterSecurityTokenRequest Token(string type, string? managementKey = null) =>
        new() { SubscriptionID = Subscription, SerialNumber = "AB12", SecurityTokenType = type, ManagementKey = managementKey };

    [Fact]
    public void RegisteringTokensOneAndMany()
    {
        // A 64-character hex management key is accepted for HidCrescendo4000.
        Assert.Null(Code(ObjectValidationService.ValidateRegisterSecurityTokenRequest(Token(SmartCardTypes.HidCrescendo4000, new string('F', 64)))));
        // The same key with the YK5 type gives E1592.
        Assert.Equal("E1592", Code(ObjectValidationService.ValidateRegisterSecurityTokenRequest(Token(SmartCardTypes.YK5, new string('F', 64)))));
        // A non-hex key for HidCrescendo4000 gives E1593.
        Assert.Equal("E1593", Code(ObjectValidationService.ValidateRegisterSecurityTokenRequest(Token(SmartCardTypes.HidCrescendo4000, "xyz"))));
        var attested = Token(SmartCardTypes.AuthenTrendATKeyPro);
        // Both attestation PEMs set on an AuthenTrendATKeyPro registration give E2053.
        attested.SecurityTokenAttestationCertificatePem = attested.SlotAttestationCertificatePem = "PEM";
        Assert.Equal("E2053", Code(ObjectValidationService.ValidateRegisterSecurityTokenRequest(attested)));
        // An unrecognized type string gives E2046.
        Assert.Equal("E2046", Code(ObjectValidationService.ValidateRegisterSecurityTokenRequest(Token("Unknown"))));

        // In the batch, an empty type string is accepted for an item.
        var many = new ShieldRegisterSecurityTokensRequest { SubscriptionID = Subscription, SecurityTokens = [new() { SerialNumber = "A1", SecurityTokenType = "" }, new() { SerialNumber = "A2", SecurityTokenType = SmartCardTypes.YK5 }] };
        Assert.Null(Code(ObjectValidationService.ValidateRegisterSecurityTokensRequest(many)));
        // The serial "a1" differs from "A1" only by case and is flagged as a duplicate, E1572, so
        // batch serials compare case-insensitively.
        many.SecurityTokens.Add(new() { SerialNumber = "a1", SecurityTokenType = "" });
        Assert.Equal("E1572", Code(ObjectValidationService.ValidateRegisterSecurityTokensRequest(many)));
        many.SecurityTokens[2].SerialNumber = "A3";
        many.SecurityTokens[2].SecurityTokenType = null!;
        // Contains is used instead of Code, so E3851 only needs to appear somewhere in the
        // message, not as its first code.
        Assert.Contains("E3851", ObjectValidationService.ValidateRegisterSecurityTokensRequest(many).Message);
        many.SecurityTokens = [];
        // An empty token list gives E1565.
        Assert.Equal("E1565", Code(ObjectValidationService.ValidateRegisterSecurityTokensRequest(many)));
    }

    [Fact]
    public void RequestsReviewsAssignmentsAndPartnerPortal()
    {
        // The country " no " is padded and lower case yet accepted. An offset of 840 minutes
        // passes.
        var request = new ShieldRequestSecurityTokenRequest { UserName = User, SecurityTokenType = SmartCardTypes.YK5C, Address = "1 Main St", City = "Oslo", State = "Oslo", Country = " no ", ZipCode = "0150", ReasonForRequest = "New hire", RequesterUtcOffsetMinutes = 840 };
        Assert.Null(Code(ObjectValidationService.ValidateRequestSecurityTokenRequest(request)));
        // 841 minutes fails with E1599, so 840 is the highest offset shown to pass.
        request.RequesterUtcOffsetMinutes = 841;
        Assert.Equal("E1599", Code(ObjectValidationService.ValidateRequestSecurityTokenRequest(request)));
        // An unknown country gives E2089 while the bad offset is still present, so the country
        // check is reported first.
        request.Country = "XX";
        Assert.Equal("E2089", Code(ObjectValidationService.ValidateRequestSecurityTokenRequest(request)));
        // Picking up in the office makes the bad country stop mattering: the offset error E1599
        // resurfaces.
        request.PickupInOffice = true;
        Assert.Equal("E1599", Code(ObjectValidationService.ValidateRequestSecurityTokenRequest(request)));

        string requestID = Guid.NewGuid().ToString();
        // A review with no justification passes.
        Assert.Null(Code(ObjectValidationService.ValidateSecurityTokenRequestReview(new ShieldSecurityTokenRequestReview { RequestID = requestID, Justification = null })));
        // A 257-character justification gives E1009.
        Assert.Equal("E1009", Code(ObjectValidationService.ValidateSecurityTokenRequestReview(new ShieldSecurityTokenRequestReview { RequestID = requestID, Justification = new string('j', 257) })));
        // The ID check does not trim: a GUID with one leading space gives E3840.
        Assert.Equal("E3840", Code(ObjectValidationService.ValidateSecurityTokenRequestID(" " + requestID)));
        // The MSP review validator rejects a review that carries a justification, E3841, while the
        // plain validator accepted one without.
        Assert.Equal("E3841", Code(ObjectValidationService.ValidateMSPSecurityTokenRequestReview(new ShieldSecurityTokenRequestReview { RequestID = requestID, Justification = "why" })));

        // A plain assignment wrapping a valid YK5 token passes both the plain and the MSP
        // validators.
        var assign = new ShieldAssignSecurityTokenRequest { RequestID = requestID, SecurityToken = Token(SmartCardTypes.YK5) };
        Assert.Null(Code(ObjectValidationService.ValidateAssignSecurityTokenRequest(assign)));
        Assert.Null(Code(ObjectValidationService.ValidateMSPAssignSecurityTokenRequest(assign, Subscription)));
        assign.SecurityToken.SerialNumber = "AB 12";
        // An inner space in the serial is rejected only by the MSP validator, with E3843.
        Assert.Equal("E3843", Code(ObjectValidationService.ValidateMSPAssignSecurityTokenRequest(assign, Subscription)));
        assign.TrackingNumber = new string('t', 129);
        // A 129-character tracking number gives E2065 from the plain validator.
        Assert.Equal("E2065", Code(ObjectValidationService.ValidateAssignSecurityTokenRequest(assign)));
        // The MSP serial check tolerates outer spaces and a dash; the inner space is what made "AB
        // 12" fail.
        Assert.Null(Code(ObjectValidationService.ValidateMSPSecurityTokenSerialNumber(" AB-12 ")));
        // The MSP batch registration gives E3844 for a request the plain batch validator accepts
        // in shape.
        Assert.Equal("E3844", Code(ObjectValidationService.ValidateMSPRegisterSecurityTokensRequest(new ShieldRegisterSecurityTokensRequest { SubscriptionID = Subscription, SecurityTokens = [new() { SerialNumber = "A1", SecurityTokenType = SmartCardTypes.YK5 }] }, Subscription)));
    }

    [Fact]
    public void UnblockIdentitiesAndVerification()
    {
        // A ten-digit ASCII requester PIN passes when a PIN is required.
        var options = new ShieldGetUnblockOptionsRequest { UserName = User, SerialNumber = "AB12", RequesterPin = "0123456789" };
        Assert.Null(Code(ObjectValidationService.ValidateGetUnblockOptionsRequest(options, requireRequesterPin: true)));
        // The fullwidth digits count as digits under Unicode but are refused with E2019, so only
        // ASCII digits are allowed.
        options.RequesterPin = "１２３４５６７８９０";
        Assert.Equal("E2019", Code(ObjectValidationService.ValidateGetUnblockOptionsRequest(options, requireRequesterPin: true)));

        // AuthenticationType None needs nothing else and passes.
        Assert.Null(Code(ObjectValidationService.ValidateGetIdentitiesRequest(new ShieldGetIdentitiesRequest { AuthenticationType = IdentityAuthenticationType.None })));
        // MFA without further fields gives E931.
        Assert.Equal("E931", Code(ObjectValidationService.ValidateGetIdentitiesRequest(new ShieldGetIdentitiesRequest { AuthenticationType = IdentityAuthenticationType.MFA })));
        // AdminBootstrap without further fields gives E932.
        Assert.Equal("E932", Code(ObjectValidationService.ValidateGetIdentitiesRequest(new ShieldGetIdentitiesRequest { AuthenticationType = IdentityAuthenticationType.AdminBootstrap })));
        // MFA with an ID token and a user name passes even when requireIDToken is true.
        Assert.Null(Code(ObjectValidationService.ValidateGetIdentitiesRequest(new ShieldGetIdentitiesRequest { AuthenticationType = IdentityAuthenticationType.MFA, IDToken = Subscription, UserName = User }, requireIDToken: true)));

        // The token "x" gives E749.
        Assert.Equal("E749", Code(ObjectValidationService.ValidateIdentityVerificationTokenRequest(new IdentityVerificationTokenRequest { Token = "x" })));
        // A non-GUID session ID gives E747.
        Assert.Equal("E747", Code(ObjectValidationService.ValidateIdentityVerificationStatusRequest(new IdentityVerificationStatusRequest { SessionID = "x", PollSecret = "y" })));
        // A GUID session ID does not rescue a poll secret of "y", which gives E2445.
        Assert.Equal("E2445", Code(ObjectValidationService.ValidateIdentityVerificationStatusRequest(new IdentityVerificationStatusRequest { SessionID = Subscription, PollSecret = "y" })));
        // A request carrying only a subscription ID gives E2105.
        Assert.Equal("E2105", Code(ObjectValidationService.ValidateGetUserSecurityTokensRequest(new ShieldGetUserSecurityTokensRequest { SubscriptionID = Subscription })));

        var complete = new ShieldCompleteUnblockRequest { UserName = User, SerialNumber = "AB12", OldPuk = "12345678", NewPuk = "87654321" };
        // Eight-digit old and new PUKs pass, consistent with PukRules.
        Assert.Null(Code(ObjectValidationService.ValidateCompleteUnblockRequest(complete)));
        complete.NewPuk = "12345";
        // A five-digit new PUK gives E902.
        Assert.Equal("E902", Code(ObjectValidationService.ValidateCompleteUnblockRequest(complete)));
        var attested = new ShieldCompleteUnblockAttestedRequest { SerialNumber = "AB12", OldPuk = "abcdef12", NewPuk = "87654321", SecurityTokenAttestationCertificatePem = "P", SlotAttestationCertificatePem = "S" };
        // Letters in the old PUK give E1552.
        Assert.Equal("E1552", Code(ObjectValidationService.ValidateCompleteUnblockAttestedRequest(attested)));
        // Supplying only the token attestation PEM gives E1554.
        Assert.Equal("E1554", Code(ObjectValidationService.ValidateGetUnblockOptionsAttestedRequest(new ShieldGetUnblockOptionsAttestedRequest { SerialNumber = "AB12", SecurityTokenAttestationCertificatePem = "P" })));

        var authorization = new ShieldSetUnblockAuthorizationRequest { SubscriptionID = Subscription, SerialNumber = "AB12", Authorized = false, RequesterPin = "0123456789" };
        // Authorized false together with a requester PIN is refused with E915.
        Assert.Equal("E915", Code(ObjectValidationService.ValidateSetUnblockAuthorizationRequest(authorization)));
        authorization.Authorized = true;
        // Setting Authorized to true makes the same object pass.
        Assert.Null(Code(ObjectValidationService.ValidateSetUnblockAuthorizationRequest(authorization)));
        // An unblock request with just a user and a serial passes.
        Assert.Null(Code(ObjectValidationService.ValidateRequestUnblockRequest(new ShieldRequestUnblockRequest { UserName = User, SerialNumber = "AB12" })));
        // A 65-character serial gives E2128.
        Assert.Equal("E2128", Code(ObjectValidationService.ValidateRemoveMySecurityTokenRequest(new ShieldRemoveMySecurityTokenRequest { SerialNumber = new string('1', 65) })));
        // An empty second constructor argument gives E1031.
        Assert.Equal("E1031", Code(ObjectValidationService.ValidateSecurityTokenInventoryRequest(new ShieldSecurityTokenInventoryRequest(Subscription, ""))));
    }

    [Theory]
    [InlineData(32, true)]
    [InlineData(48, true)]
    [InlineData(64, true)]
    [InlineData(40, false)]
    public void ManagementKeyLengths(int length, bool valid)
    {
        // Only the length varies here: 32, 48 and 64 characters are accepted, 40 is not.
        Assert.Equal(valid, ObjectValidationService.IsManagementKey(new string('A', length)));
    }

    [Theory]
    [InlineData("123456", true)]
    [InlineData("12345678", true)]
    [InlineData("12345", false)]
    [InlineData("123456789", false)]
    [InlineData("12345a", false)]
    public void PukRules(string puk, bool valid)
    {
        // A PUK must be six to eight ASCII digits. Five or nine digits, or any letter, fail.
        Assert.Equal(valid, ObjectValidationService.IsPuk(puk));
    }

    [Fact]
    public void IssueCertificatesAndFido2()
    {
        // A secondary CSR is supplied without a secondary slot attestation.
        var issue = new ShieldIssueCertificatesRequest { UserName = User, SerialNumber = "AB12", CertificateRequestPem = "CSR", SlotAttestationCertificatePem = "S", SecondaryCertificateRequestPem = "CSR2" };
        // The missing secondary attestation gives E819.
        Assert.Equal("E819", Code(ObjectValidationService.ValidateIssueCertificatesRequest(issue)));
        issue.SecondarySlotAttestationCertificatePem = "S2";
        // Adding the secondary attestation makes the request pass.
        Assert.Null(Code(ObjectValidationService.ValidateIssueCertificatesRequest(issue)));
        issue.SecondaryCertificateRequestPem = new string('c', ObjectValidationService.MaxCertificateRequestLength + 1);
        // The secondary CSR is held to the same MaxCertificateRequestLength as the custom-network
        // CSR; exceeding it gives E817.
        Assert.Equal("E817", Code(ObjectValidationService.ValidateIssueCertificatesRequest(issue)));

        // A user name with a single-label domain passes here, and a reason of "Register" is
        // accepted.
        Assert.Null(Code(ObjectValidationService.ValidateFIDO2ChallengeRequest(new ShieldFIDO2ChallengeRequest { UserName = "ada@local", SerialNumber = "AB12", Reason = "Register" })));
        // A reason of a single space is rejected with E684, so a blank reason does not count as
        // present.
        Assert.Equal("E684", Code(ObjectValidationService.ValidateFIDO2ChallengeRequest(new ShieldFIDO2ChallengeRequest { UserName = "ada@local", SerialNumber = "AB12", Reason = " " })));

        // A credential with an ID and non-empty client data and attestation passes.
        var credential = new Fido2AuthenticationMethodResponse { PublicKeyCredential = new() { Id = "id", Response = new ResponseFIDO2Response("client", "attestation") } };
        var registration = new ShieldFIDO2RegistrationRequest(User, "AB12", credential);
        Assert.Null(Code(ObjectValidationService.ValidateFIDO2RegistrationRequest(registration)));
        credential.PublicKeyCredential.Response.ClientDataJSON = "";
        // Once ClientDataJSON is empty the registration is rejected with E2009.
        Assert.Equal("E2009", Code(ObjectValidationService.ValidateFIDO2RegistrationRequest(registration)));
        registration.Fido2AuthenticationResponse = null!;
        // A null authentication response gives E2006.
        Assert.Equal("E2006", Code(ObjectValidationService.ValidateFIDO2RegistrationRequest(registration)));
    }

    /// <summary>
    /// The onboarding fixture has a domain and an additional ending that are padded and mixed case,
    /// so normalization can be observed.
    /// </summary>
    private static IdentityOnboardingDetails Onboarding() => new()
    {
        SubscriptionID = Subscription, ProfileID = Subscription, AvailableSecurityTokenTypes = [SmartCardTypes.YK5],
        IdentityDomains = [new IdentityDomainDetails { DomainName = " Contoso.COM ", AdditionalDomainEndings = [new(" Fabrikam.com")] }],
    };

    [Fact]
    public void IdentityOnboardingAudienceAndDomains()
    {
        var onboarding = Onboarding();
        Assert.Null(Code(ObjectValidationService.ValidateIdentityOnboardingObject(onboarding)));
        Assert.Equal(("contoso.com", "fabrikam.com"), (onboarding.IdentityDomains[0].DomainName, onboarding.IdentityDomains[0].AdditionalDomainEndings[0].DomainEnding));
        onboarding.AvailableSecurityTokenTypes = [];
        // An empty list of available token types gives E621.
        Assert.Equal("E621", Code(ObjectValidationService.ValidateIdentityOnboardingObject(onboarding)));
        // The CSR validator still passes with no token types, so it does not check that list.
        Assert.Null(Code(ObjectValidationService.ValidateIdentityCSRRequest(onboarding)));
        onboarding.IdentityDomains.Add(new IdentityDomainDetails());
        // Appending a blank domain gives E2060.
        Assert.Equal("E2060", Code(ObjectValidationService.ValidateIdentityCSRRequest(onboarding)));

        string group = Guid.NewGuid().ToString();
        // A single group entry of type "Group" passes.
        Assert.Null(Code(ObjectValidationService.ValidateIdentityAudience(false, [new(group, "Staff", "Group")])));
        // Two entries whose IDs differ only in letter case are duplicates, E927.
        Assert.Equal("E927", Code(ObjectValidationService.ValidateIdentityAudience(false, [new(group, "Staff", "Group"), new(group.ToUpperInvariant(), "Staff", "Group")])));
        // The type "user" in lower case gives E939.
        Assert.Equal("E939", Code(ObjectValidationService.ValidateIdentityAudience(false, [new(group, "Staff", "user")])));
        // An empty audience gives E925.
        Assert.Equal("E925", Code(ObjectValidationService.ValidateIdentityAudience(false, [])));

        var domain = new IdentityDomainDetails { DomainName = "contoso.com", AdditionalDomainEndings = [new("contoso.com")] };
        // An additional ending equal to the domain name itself gives E636.
        Assert.Equal("E636", Code(ObjectValidationService.ValidateIdentityDomainDetails(domain)));
        domain.AllowAllTenantDomains = true;
        Assert.Null(Code(ObjectValidationService.ValidateIdentityDomainDetails(domain)));
        Assert.Empty(domain.AdditionalDomainEndings);
        domain.AdditionalDomainEndings = Enumerable.Range(0, 100).Select(i => new IdentityAdditionalDomainEndingDetails($"d{i}.example")).ToList();
        Assert.Equal("E1086", Code(ObjectValidationService.ValidateIdentityDomainDetails(domain)));
        domain.AdditionalDomainEndings.RemoveAt(0);
        Assert.Null(Code(ObjectValidationService.ValidateIdentityDomainDetails(domain)));
        domain.AltAccounts = [new IdentityAltAccountDetails { AltDomainID = Guid.NewGuid().ToString(), AliasPrefix = "adm-", PrimaryDomainEnding = "contoso.com", AltAccountDomainEnding = "contoso.com", SmartCardEnabled = true },
                              new IdentityAltAccountDetails { AltDomainID = Guid.NewGuid().ToString(), AliasPrefix = "ADM-x", PrimaryDomainEnding = "contoso.com", AltAccountDomainEnding = "contoso.com", SmartCardEnabled = true }];
        // The two alternative accounts use the same endings and prefixes that differ only by case
        // and a trailing character; this gives E2485.
        Assert.Equal("E2485", Code(ObjectValidationService.ValidateIdentityDomainDetails(domain)));
        // Distinct claim endings pass despite mixed case and a trailing space.
        Assert.Null(Code(ObjectValidationService.ValidateIdentityTenantClaimDomainEndings(["contoso.com", "Fabrikam.com "])));
        // " CONTOSO.com" matches "contoso.com" after trimming and case folding, giving E1085.
        Assert.Equal("E1085", Code(ObjectValidationService.ValidateIdentityTenantClaimDomainEndings(["contoso.com", " CONTOSO.com"])));
        // An underscore in place of a dot gives E757.
        Assert.Equal("E757", Code(ObjectValidationService.ValidateShieldInstanceResolutionRequest(new ShieldInstanceResolutionRequest { DomainEnding = "contoso_com" })));
        // A claim request with only a tenant ID gives E1081.
        Assert.Equal("E1081", Code(ObjectValidationService.ValidateIdentityTenantClaimRequest(new CertificateAuthModel<string> { TenantID = Subscription })));
        // A padded email passes verification start.
        Assert.Null(Code(ObjectValidationService.ValidateIdentityVerificationStartRequest(new IdentityVerificationStartRequest { Email = " ada@contoso.com " })));
    }

    /// <summary>
    /// This fixture passes validation as is. The table below mutates a fresh copy so each row
    /// breaks exactly one rule.
    /// </summary>
    private static IdentitySettings Settings() => new()
    {
        SubscriptionID = Subscription, AvailableSecurityTokenTypes = [SmartCardTypes.YK5], PinPolicy = "Always", TouchPolicy = "Cached",
        Domain = new IdentityDomainDetails { DomainName = "contoso.com" }, AllowedCountryCodes = [" no", "US"],
        PinRules = new ShieldPinPolicy { PinRetries = 8, MinPinLength = 6, NumbersPin = true, BlockedPins = [" 123456 "] },
        MaximumNumberOfSecurityTokens = 8, AssignToAllLicensedUsers = true,
    };

    [Fact]
    public void IdentitySettingsPinsAndAltAccounts()
    {
        var settings = Settings();
        Assert.Null(Code(ObjectValidationService.ValidateIdentitySettings(settings)));
        Assert.Equal(["NO", "US"], settings.AllowedCountryCodes);
        Assert.Equal(["123456"], settings.PinRules.BlockedPins);

        // The rows show the working limits: 8 retries passes while 9 gives E1499, and a minimum
        // length of 6 passes while 5 gives E1500. PinPolicy is case-sensitive, so "always" fails.
        // Country codes that differ only in case count as duplicates. The upper-case PIN rule
        // gives E1502 for the AuthenTrendATKeyCardNfc type.
        foreach (var (change, code) in new (Action<IdentitySettings>, string)[]
        {
            (s => s.PinRules.PinRetries = 9, "E1499"),
            (s => s.PinRules.MinPinLength = 5, "E1500"),
            (s => s.PinRules.NumbersPin = false, "E1501"),
            (s => s.PinPolicy = "always", "E1497"),
            (s => s.MaximumNumberOfSecurityTokens = 0, "E1507"),
            (s => s.AllowedCountryCodes = ["US", "us"], "E1509"),
            (s => s.Domain.DomainName = "", "E634"),
            (s => { s.AvailableSecurityTokenTypes = [SmartCardTypes.AuthenTrendATKeyCardNfc]; s.PinRules.UpperCasePin = true; }, "E1502"),
        })
        {
            // A new fixture is built for each row because the change lambdas mutate it, and a
            // leftover fault would hide the expected code.
            var changed = Settings();
            change(changed);
            Assert.Equal(code, Code(ObjectValidationService.ValidateIdentitySettings(changed)));
        }

        // "abc" and " ABC" collide after trimming and case folding, giving E1506.
        Assert.Equal("E1506", Code(ObjectValidationService.ValidateIdentityBlockedPins(["abc", " ABC"])));
        // A 64-character blocked PIN gives E1505.
        Assert.Equal("E1505", Code(ObjectValidationService.ValidateIdentityBlockedPins([new string('1', 64)])));

        var alt = new IdentityAltAccountDetails { AltDomainID = Guid.NewGuid().ToString(), AliasPrefix = " adm- ", PrimaryDomainEnding = "Contoso.com", AltAccountDomainEnding = "admin.contoso.com", FIDO2KeyEnabled = true };
        Assert.Null(Code(ObjectValidationService.ValidateIdentityAltAccountDetails(alt)));
        Assert.Equal(("adm-", "contoso.com"), (alt.AliasPrefix, alt.PrimaryDomainEnding));
        alt.AliasSuffix = "-x";
        // Setting a suffix while a prefix is present gives E692.
        Assert.Equal("E692", Code(ObjectValidationService.ValidateIdentityAltAccountDetails(alt)));
        alt.AliasSuffix = "";
        alt.AliasPrefix = "adm+";
        // The prefix "adm+" gives E611.
        Assert.Equal("E611", Code(ObjectValidationService.ValidateIdentityAltAccountDetails(alt)));
        // An empty domain checked with the flag true gives E670.
        Assert.Equal("E670", Code(ObjectValidationService.ValidateIdentityDomainSelections(new IdentityDomainDetails(), true)));

        // Smart cards are turned off on the primary domain while the alternative account still
        // relies on them.
        var withAlt = Settings();
        withAlt.Domain.SmartCardEnabled = false;
        withAlt.Domain.AltAccounts = [new IdentityAltAccountDetails { AltDomainID = Guid.NewGuid().ToString(), AliasPrefix = "adm-", PrimaryDomainEnding = "contoso.com", AltAccountDomainEnding = "contoso.com", SmartCardEnabled = true, FIDO2KeyEnabled = false, MFAExistingDomain = true }];
        // StartsWith pins the code and the start of the text, where the account is shown as its
        // prefix followed by the literal "{username}" placeholder.
        Assert.StartsWith("Error [E2441]: This would leave the alternative account adm-{username}", ObjectValidationService.ValidateIdentitySettings(withAlt).Message);
    }

    [Fact]
    public void WifiMdmVersionsAdminMessagesAndCyretroConnect()
    {
        var wifi = new ShieldGenerateWifiProfileRequest { PolicyID = Subscription, Ssid = "Office", AuthMethod = RadiusConstants.EAPTLS, SecurityType = RadiusConstants.WPA3Enterprise };
        // EAP-TLS with WPA3 Enterprise passes.
        Assert.True(ObjectValidationService.ValidateShieldGenerateWifiProfileRequest(wifi).Success);
        wifi.SecurityType = "WEP";
        // This validator returns plain text without a code, so the test compares Message directly.
        Assert.Equal("Please select a valid Wi-Fi encryption type", ObjectValidationService.ValidateShieldGenerateWifiProfileRequest(wifi).Message);

        var jamf = new MDMShieldModel { MDMKey = "Jamf", MDMSelected = true, MDMProviderURL = "https://jamf.example", MDMUsername = "api" };
        // The MDM entry is selected with an HTTPS URL and a username; this passes.
        Assert.Null(Code(ObjectValidationService.ValidateShieldMDMSelection(jamf)));
        jamf.MDMProviderURL = "https://user:pw@jamf.example";
        // Credentials embedded in the URL give E278.
        Assert.Equal("E278", Code(ObjectValidationService.ValidateShieldMDMSelection(jamf)));
        jamf.MDMProviderURL = "https://jamf.example/?x=1";
        // A query string in the URL gives E277.
        Assert.Equal("E277", Code(ObjectValidationService.ValidateShieldMDMSelection(jamf)));
        // An unknown MDM key gives E268.
        Assert.Equal("E268", Code(ObjectValidationService.ValidateShieldMDMSelection(new MDMShieldModel { MDMKey = "Unknown" })));
        // The same key twice in the selection list gives E266.
        Assert.Equal("E266", Code(ObjectValidationService.ValidateShieldMDMSelections([new() { MDMKey = "Intune" }, new() { MDMKey = "Intune" }])));

        Assert.Equal("E2112", Code(ObjectValidationService.ValidateClientAdminMessage(" " + new string('m', 501))));
        Assert.Null(Code(ObjectValidationService.ValidateClientAdminMessage(new string('m', 500) + "  ")));
        // ValidateVersionRequest signals a bad version by throwing, not by returning a result.
        Assert.Equal("Invalid version format", Assert.Throws<UserErrorInformationException>(() => ObjectValidationService.ValidateVersionRequest("v2", "MSI", "Windows", "x64")).Message);

        var profile = new NetworkProfile { CyretroConnectEnabled = true, CyretroConnectAssignToAllLicensedUsers = false };
        // Enabled but not assigned to all licensed users, with nothing else set, gives E361.
        Assert.Equal("E361", Code(ObjectValidationService.ValidateCyretroConnect(profile)));
        profile.CyretroConnectAssignToAllLicensedUsers = true;
        profile.CyretroConnectSpecificVLAN = "-vlan";
        Assert.Equal("E362", Code(ObjectValidationService.ValidateCyretroConnect(profile)));
        profile.CyretroConnectSpecificVLAN = "vlan-10";
        Assert.Null(Code(ObjectValidationService.ValidateCyretroConnect(profile)));

        // A profile with an SSID gives E46 when the flag is false.
        Assert.Equal("E46", Code(ObjectValidationService.ValidateNetworkProfile(new NetworkProfile { PolicyName = "Office", SubscriptionID = Subscription, SSID = "Office" }, false)));
        // Dropping the SSID gives E45 instead.
        Assert.Equal("E45", Code(ObjectValidationService.ValidateNetworkProfile(new NetworkProfile { PolicyName = "Office", SubscriptionID = Subscription }, false)));
        // Two separately generated CA certificates and an http instance address together give
        // E1620.
        var ezca = new ServerCAModel { CertificatePEM = TestCertificates.Pem(TestCertificates.CreateCA()), RootCACertificatePEM = TestCertificates.Pem(TestCertificates.CreateCA()), EZCACAID = Subscription, EZCAInstanceForCertificate = "http://ezca.example", EZCATemplateID = Subscription };
        Assert.Equal("E1620", Code(ObjectValidationService.ValidateServerCAModel(ezca)));
        // A third argument of 370 two-byte characters gives E1662.
        Assert.Equal("E1662", Code(ObjectValidationService.ValidateIPAddress(new AllowedIPAddressModel("10.0.0.1", "", new string('é', 370)))));
    }

    [Fact]
    public void SupportChatValidators()
    {
        string attachment = Guid.NewGuid().ToString();
        // Whitespace-only text is acceptable when an attachment is present.
        Assert.True(ObjectValidationService.ValidateSupportChatMessage(new SupportChatSendModel { Text = " ", AttachmentIDs = [attachment] }).Success);
        // The same attachment ID twice gives the duplicate-attachment message.
        Assert.Equal(ObjectValidationService.SupportChatDuplicateAttachmentMessage, ObjectValidationService.ValidateSupportChatMessage(new SupportChatSendModel { Text = "hi", AttachmentIDs = [attachment, attachment] }).Message);
        // An upper-cased GUID is rejected as an attachment ID, so IDs must be in lower-case form.
        Assert.Equal(ObjectValidationService.SupportChatAttachmentIDMessage, ObjectValidationService.ValidateSupportChatMessage(new SupportChatSendModel { Text = "hi", AttachmentIDs = [attachment.ToUpperInvariant()] }).Message);
        // 4001 characters of text fail.
        Assert.False(ObjectValidationService.ValidateSupportChatMessage(new SupportChatSendModel { Text = new string('x', 4001), AttachmentIDs = [] }).Success);
        // Empty text with no attachments fails.
        Assert.False(ObjectValidationService.ValidateSupportChatMessage(new SupportChatSendModel { Text = "", AttachmentIDs = [] }).Success);

        // A plain address with an empty name passes.
        Assert.True(ObjectValidationService.ValidateSupportChatContactEmail(new SupportChatContactEmailModel { Email = "ada@contoso.com", Name = "" }).Success);
        // A display-name address form is rejected.
        Assert.False(ObjectValidationService.ValidateSupportChatContactEmail(new SupportChatContactEmailModel { Email = "Ada <ada@contoso.com>" }).Success);
        // A null transcript model counts as success.
        Assert.True(ObjectValidationService.ValidateSupportChatTranscriptEmail(null!).Success);
        // An invalid transcript address fails.
        Assert.False(ObjectValidationService.ValidateSupportChatTranscriptEmail(new SupportChatTranscriptEmailModel { Email = "nope" }).Success);
        Assert.True(ObjectValidationService.ValidateSupportChatRating(new SupportChatRatingModel { Rating = 5, IssueSolved = false }).Success);
        // A rating of 6 fails even with IssueSolved set.
        Assert.False(ObjectValidationService.ValidateSupportChatRating(new SupportChatRatingModel { Rating = 6, IssueSolved = true }).Success);
        // A rating of 3 without setting IssueSolved also fails.
        Assert.False(ObjectValidationService.ValidateSupportChatRating(new SupportChatRatingModel { Rating = 3 }).Success);
        // A null start request returns the dedicated null message.
        Assert.Equal(ObjectValidationService.SupportChatStartRequestNullMessage, ObjectValidationService.ValidateSupportChatAnonymousStart(null).Message);
        // A page URL with a query string makes the anonymous start fail.
        Assert.False(ObjectValidationService.ValidateSupportChatAnonymousStart(new SupportChatAnonymousStartModel { Product = SupportProduct.EZCA, BotProtectionToken = "t", PageUrl = "https://portal.example/?q=1" }).Success);

        var email = new SupportCustomerEmailRequestModel { ToolName = "Portal", ToAddresses = ["a@contoso.com"], CcAddresses = [], Subject = "Hi", HtmlBody = "<p>Hi</p>" };
        Assert.True(ObjectValidationService.ValidateSupportCustomerEmailRequest(email).Success);
        email.CcAddresses = ["b@contoso.com", "c@contoso.com"];
        // Two CC addresses fail with the CC message.
        Assert.Equal(ObjectValidationService.SupportCustomerEmailCcAddressesMessage, ObjectValidationService.ValidateSupportCustomerEmailRequest(email).Message);
        email.ToAddresses = Enumerable.Repeat("a@contoso.com", 11).ToList();
        // Eleven To addresses report the To message while the two CC addresses remain, so the To
        // check runs first.
        Assert.Equal(ObjectValidationService.SupportCustomerEmailToAddressesMessage, ObjectValidationService.ValidateSupportCustomerEmailRequest(email).Message);
    }

    /// <summary>
    /// Each row names a static one-string check on FormatCheckerService. The OID rows follow the
    /// ASN.1 rule that under roots 0 and 1 the second arc must be below 40, while root 2 allows any
    /// second arc. IsGuid trims and allows braces, but IsCanonicalGuid rejects upper case. A
    /// trailing newline breaks the 40-hex thumbprint, and Base64 requires padding.
    /// </summary>
    [Theory]
    [InlineData("IsSha1Thumbprint", "0123456789abcdef0123456789ABCDEF01234567", true)]
    [InlineData("IsSha1Thumbprint", "0123456789abcdef0123456789ABCDEF0123456\n", false)]
    [InlineData("IsGuid", " {0f8fad5b-d9cb-469f-a165-70867728950e} ", true)]
    [InlineData("IsCanonicalGuid", "0F8FAD5B-D9CB-469F-A165-70867728950E", false)]
    [InlineData("IsGuidWithoutWhitespace", " 0f8fad5b-d9cb-469f-a165-70867728950e", false)]
    [InlineData("IsWellFormedLocalUsername", "ada lovelace", true)]
    [InlineData("IsWellFormedLocalUsername", "ada\u200B", false)]
    [InlineData("IsSid", "S-1-5-21-1-2-3", true)]
    [InlineData("IsSid", "S-1-5", false)]
    [InlineData("IsOid", "1.3.6.1.5.5.7.3.2", true)]
    [InlineData("IsOid", "1.40", false)]
    [InlineData("IsOid", "2.999", true)]
    [InlineData("IsValidIoTHubDeviceID", "device-01:a", true)]
    [InlineData("IsValidIoTHubDeviceID", "device 01", false)]
    [InlineData("IsValidVatNumber", "NO 123 456 789 MVA", true)]
    [InlineData("IsValidVatNumber", "DE12", false)]
    [InlineData("IsEmail", "ada@contoso.com", true)]
    [InlineData("IsPlainEmailAddress", "Ada <ada@contoso.com>", false)]
    [InlineData("IsDomainName", "contoso.com", true)]
    [InlineData("IsDomainName", "contoso.com.", false)]
    [InlineData("IsTenantAccountAddress", "ada@contoso.onmicrosoft.com", true)]
    [InlineData("IsValidUrl", "https://contoso.com/a b", false)]
    [InlineData("IsHttpsUrl", "HTTPS://contoso.com", true)]
    [InlineData("IsHttpsUrlWithoutUserInfo", "https://u@contoso.com", false)]
    [InlineData("IsIso8601DateTime", "2026-12-13T10:00:00Z", true)]
    [InlineData("IsIso8601DateTime", "13/12/2026", false)]
    [InlineData("IsBase64String", "aGVsbG8=", true)]
    [InlineData("IsBase64String", "aGVsbG8", false)]
    [InlineData("IsValidIPAddress", "10.0.0.0/8", true)]
    [InlineData("IsValidIPAddress", "10.0.0.0/33", false)]
    [InlineData("IsValidSiemHuntressUrl", "http://collector.example", false)]
    [InlineData("IsProductUserErrorMessage", "Error [E12]: Something went wrong", true)]
    [InlineData("IsProductUserErrorMessage", "Error [E12]: line\nbreak", false)]
    [InlineData("HasUnprintableCharacters", "a\u2028b", true)]
    [InlineData("HasControlOrDirectionalFormattingCharacters", "a\u202Eb", true)]
    public void FormatChecks(string check, string value, bool expected)
    {
        // The parameter-type array selects the string overload, and the null-forgiving operator
        // means a misspelled check name surfaces as a NullReferenceException here.
        var method = typeof(FormatCheckerService).GetMethod(check, [typeof(string)])!;
        // Null is passed as the target because the checks are static, and the boxed bool is
        // unboxed for the comparison.
        Assert.Equal(expected, (bool)method.Invoke(null, [value])!);
    }

    [Fact]
    public void FormatHelpers()
    {
        // Only the first bracketed code is returned: "E12", not the later "E99".
        Assert.Equal("E12", FormatCheckerService.GetErrorCode("x Error [E12]: a [E99]"));
        Assert.Null(FormatCheckerService.GetErrorCode("no code"));
        Assert.True(FormatCheckerService.IsSameLocalUsername("Ada", "ADA"));
        Assert.Equal("\"a\\u200Bb\"", FormatCheckerService.QuoteLocalUsername("a\u200Bb"));
        // Both the left-to-right mark and the newline are stripped.
        Assert.Equal("ab", FormatCheckerService.RemoveControlAndDirectionalCharacters("a\u200Eb\n"));
        // Four characters exceed a limit of 3.
        Assert.False(FormatCheckerService.IsDisplayTextWithinLength("abcd", 3));
        // The comparison ignores order, so ["a","b"] equals ["b","a"].
        Assert.True(FormatCheckerService.AreEqualStringLists(["a", "b"], ["b", "a"]));
        Assert.True(FormatCheckerService.IsSimpleUserPrincipalNameAlias("ada.lovelace"));
        Assert.False(FormatCheckerService.IsSimpleUserPrincipalNameAlias("ada@x"));
    }

    /// <summary>
    /// A minimal model carrying one attributed property, so the IsGuid attribute can be run through
    /// the DataAnnotations Validator.
    /// </summary>
    private sealed class Device
    {
        [IsGuid]
        public string? DeviceID { get; set; }
    }

    [Fact]
    public void IsGuidAttributeValidates()
    {
        var results = new List<ValidationResult>();
        var valid = new Device { DeviceID = Guid.NewGuid().ToString() };
        // The final true requests validateAllProperties; without it, Validator checks only
        // Required attributes and would skip IsGuid.
        Assert.True(Validator.TryValidateObject(valid, new ValidationContext(valid), results, true));
        var device = new Device { DeviceID = "device-1" };
        Assert.False(Validator.TryValidateObject(device, new ValidationContext(device), results, true));
        Assert.Equal("DeviceID must be a valid GUID.", Assert.Single(results).ErrorMessage);
        results.Clear();
        var missing = new Device();
        // A null DeviceID also fails, so the attribute treats a missing value as invalid rather
        // than skipping it.
        Assert.False(Validator.TryValidateObject(missing, new ValidationContext(missing), results, true));
    }
}
