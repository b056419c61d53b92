using System.Text.Json;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Tests.Shared;

/// <summary>
/// URLs, identities, security tokens, networks and RADIUS.
/// </summary>
public class IdentityAndNetworkJobsTests
{
    [Fact]
    public void EnrollmentUrlsRegionsPermissionsAndFilters()
    {
        // The base URL's trailing slash is not doubled, so bases with and without one give the
        // same URL.
        Assert.Equal("https://ca.example/api/SCEP/Intune/V2/t/c/eastus/cgi-bin", SCEPURLService.GetIntuneURL("https://ca.example/", "t", "c", "eastus"));
        Assert.Equal("https://ca.example/api/SCEP/PKCS7/Static/t/c/eastus/cgi-bin", SCEPURLService.GetStaticURL("https://ca.example", "t", "c", "eastus"));
        Assert.Equal("https://ca.example/api/SCEP/Challenge/t/c/eastus/certsrv/mscep_admin", SCEPURLService.GetDynamicChallengeURL("https://ca.example", "t", "c", "eastus"));
        Assert.Equal("https://ca.example/api/ACME/t/c/eastus/directory", SCEPURLService.GetACMEDirectoryURL("https://ca.example", "t", "c", "eastus"));
        // A blank c gives an empty string, not a URL with an empty path segment.
        Assert.Equal(string.Empty, SCEPURLService.GetDynamicRequestURL("https://ca.example", "t", " ", "eastus"));

        Assert.True(PortalRegionHelper.IsEuropeanUnionPortal("https://EU.portal.example/x"));
        // Host casing does not matter, but an "eu" label further down the host does not make an EU
        // portal.
        Assert.False(PortalRegionHelper.IsEuropeanUnionPortal("https://api.eu.portal.example"));
        Assert.True(PortalRegionHelper.IsGovernmentPortal("https://portal.agency.us"));
        Assert.Equal(RadiusConstants.GovernmentEZCALocations, PortalRegionHelper.GetEZCALocations("https://x.gov-portal.example"));
        // An unparseable portal URL falls back to the default location instead of throwing.
        Assert.Equal("https://certs.example/", PortalRegionHelper.GetDefaultEZCALocation("not a url"));

        // Granted permissions match case-insensitively, and the missing one comes back in its
        // canonical casing.
        Assert.Equal(["GroupMember.Read.All"], ShieldGraphPermissionService.GetMissingIdentityApplicationPermissions(["user.read.all"]));
        // A single quote is doubled, as OData string literals require, and a blank name throws
        // instead of building an empty filter.
        Assert.Equal("displayName eq 'O''Neil'", GraphFilterService.GetDisplayNameEqualsFilter("O'Neil"));
        Assert.Throws<ArgumentException>(() => GraphFilterService.GetDisplayNameEqualsFilter(" "));
    }

    [Fact]
    public void AliasesAndUserPrincipalNames()
    {
        Assert.Equal("joe", IdentityAliasService.GetAlias(" joe@Contoso.com "));
        Assert.Equal("contoso.com", IdentityAliasService.GetDomainEnding("joe@Contoso.com"));
        Assert.Equal(string.Empty, IdentityAliasService.GetDomainEnding("joe@"));
        // A non-blank prefix wins and the suffix is then left off; a blank prefix lets the suffix
        // apply.
        Assert.Equal("adm-joe", IdentityAliasService.BuildAltAlias("joe", "adm-", "-x"));
        Assert.Equal("joe-x", IdentityAliasService.BuildAltAlias("joe", " ", "-x"));
        Assert.Equal("adm-joe@admin.contoso.com", IdentityAliasService.BuildAltUserPrincipalName("Joe", "ADM-", "", " Admin.Contoso.com "));
        // Prefix and suffix are both stripped without regard to case.
        Assert.Equal("joe", IdentityAliasService.CleanAltAlias("ADM-joe-X", "adm-", "-x"));
        // Entries are trimmed and lowercased, blanks and duplicates dropped, and the result
        // sorted.
        Assert.Equal(["a.com", "b.com"], IdentityAliasService.NormalizeDomainNames([" B.com", "a.com", "b.COM", ""]));
        // The primary plus a case-variant duplicate and a null collapse to two endings.
        Assert.Equal(2, IdentityAliasService.GetDomainEndings("Contoso.com", ["contoso.COM", "fabrikam.com", null!]).Count);
        Assert.True(IdentityAliasService.IsSameDomainEnding(" Contoso.com", "contoso.com "));
        Assert.True(IdentityAliasService.IsUserPrincipalNameForAlias(" JOE@fabrikam.com", "joe", ["contoso.com", "fabrikam.com"]));
        Assert.False(IdentityAliasService.IsUserPrincipalNameForAlias("joe@other.com", "joe", ["contoso.com"]));
    }

    [Fact]
    public void AuthTypesNamesTokensAndClientData()
    {
        var domain = new DBShieldIdentityDomain { MFAExistingDomain = true, GovID = false, ITDeskBootstrap = true };
        Assert.True(IdentityAuthTypeService.DomainAllowsAuthType("MFAAuth", domain));
        Assert.False(IdentityAuthTypeService.DomainAllowsAuthType("GovIDAuth", domain));
        // Auth type names must match exactly; a lowercase name is refused.
        Assert.False(IdentityAuthTypeService.DomainAllowsAuthType("mfaauth", domain));
        Assert.True(IdentityAuthTypeService.AltAccountHasOnboardingMethod(false, false, false, false, true));
        Assert.False(IdentityAuthTypeService.AltAccountHasOnboardingMethod(true, false, false, true, false));
        Assert.False(IdentityAuthTypeService.AltAccountHasCredential(true, false, false, true));

        // Accents, case, hyphens, apostrophes and extra given names do not stop a match.
        Assert.True(IdentityNameMatchingService.NamesMatch("José", "O'Brien-Smith", "JOSE MARIA", "o brien smith"));
        Assert.True(IdentityNameMatchingService.NamePartMatches("Mary-Jane", "mary jane"));
        // Parts match as whole words, so a prefix of a longer name is not a match.
        Assert.False(IdentityNameMatchingService.NamePartMatches("Ann", "Anna"));
        Assert.False(IdentityNameMatchingService.NamePartMatches("", "Ann"));
        // Runs of separators become one space, and trailing punctuation is dropped.
        Assert.Equal("mary jane", IdentityNameMatchingService.NormalizeName(" Mary--Jane. "));

        string hash = IdentityVerificationTokenService.HashSecret("secret");
        // The hash is lowercase hex, and comparison is exact, so an uppercased copy of the same
        // hash fails.
        Assert.Equal(hash.ToLowerInvariant(), hash);
        Assert.True(IdentityVerificationTokenService.IsSecretMatch("secret", hash));
        Assert.False(IdentityVerificationTokenService.IsSecretMatch("secret", hash.ToUpperInvariant()));
        // A blank secret never matches, even against a real hash.
        Assert.False(IdentityVerificationTokenService.IsSecretMatch(" ", hash));
        Assert.Equal(string.Empty, IdentityVerificationTokenService.GetAuditID(" "));

        // The origin is https plus the trimmed host and port; input that already has a scheme is
        // rejected.
        Assert.Equal("https://login.contoso.com:8443", Fido2ClientDataService.GetOriginForRelyingParty(" login.contoso.com:8443 "));
        Assert.Throws<ArgumentException>(() => Fido2ClientDataService.GetOriginForRelyingParty("https://login.contoso.com"));
        using var clientData = JsonDocument.Parse(Fido2ClientDataService.BuildCreationClientDataJson("a+b/c="));
        Assert.Equal("webauthn.create", clientData.RootElement.GetProperty("type").GetString());
        Assert.Equal("a+b/c=", clientData.RootElement.GetProperty("challenge").GetString());
        // The origin is fixed; it is not derived from the challenge argument.
        Assert.Equal("https://login.microsoft.com", clientData.RootElement.GetProperty("origin").GetString());
        // '+', '/' and '=' go into the JSON unescaped.
        Assert.Contains("\"a+b/c=\"", Fido2ClientDataService.BuildCreationClientDataJson("a+b/c="));
    }

    /// <summary>
    /// The database row and the identity token share one serial, as a real inventory entry does.
    /// </summary>
    private static ShieldInventorySecurityToken Inventory(string serial, string type) =>
        new(new DBShieldSecurityToken("tenant", "", "", serial), new ShieldIdentitySecurityToken { SerialNumber = serial, SecurityTokenType = type });

    [Fact]
    public void SecurityTokensInventoryImagesAddressesAndLifecycle()
    {
        var inventory = new ShieldSecurityTokenInventoryResponse { UnassignedSecurityTokens = [Inventory("AB12", SmartCardTypes.YK5C), Inventory("CD34", "")] };
        // Serial lookup ignores case.
        Assert.Equal("AB12", SecurityTokenInventoryService.FindSecurityToken(inventory.UnassignedSecurityTokens, "ab12").SecurityToken.SerialNumber);
        Assert.Equal(SmartCardTypes.YK5C, SecurityTokenInventoryService.ChooseTypedSerialNumberSecurityTokenType(inventory, "ab12", SmartCardTypes.YK5));
        // A blank inventory type or an unknown serial falls back to the type passed in.
        Assert.Equal(SmartCardTypes.YK5, SecurityTokenInventoryService.ChooseTypedSerialNumberSecurityTokenType(inventory, "CD34", SmartCardTypes.YK5));
        Assert.Equal(SmartCardTypes.YK5, SecurityTokenInventoryService.ChooseTypedSerialNumberSecurityTokenType(inventory, "ZZ", SmartCardTypes.YK5));

        Assert.Equal("/images/security-keys/models/yubikey_usbc.png", SecurityTokenImageService.GetPortalImagePath(SmartCardTypes.YK5CFIPS));
        // Only known type constants map to an image; free-text model names get null.
        Assert.Null(SecurityTokenImageService.GetPortalImagePath("yubikey 5 usb c nfc"));
        // Blank parts are skipped, and a null country is tolerated; the postal code follows the
        // region after a space, not a comma.
        Assert.Equal("1 Main St, Springfield, WA, US", SecurityTokenShippingAddressService.FormatShippingAddress("1 Main St", "Springfield", "WA", " ", "US"));
        Assert.Equal("Springfield, WA 98000", SecurityTokenShippingAddressService.FormatShippingAddress("", "Springfield", "WA", "98000", null!));

        var token = new DBShieldSecurityToken("tenant", "Joe", " Contoso.COM ", " ab12 ") { SecurityTokenType = SmartCardTypes.YK5, TemporaryPIN = "123456" };
        // The constructor keeps the alias as given, trims and lowercases the domain ending, and
        // trims and uppercases the serial.
        Assert.Equal(("Joe", "contoso.com", "AB12"), (token.AssignedAlias, token.AssignedDomainEnding, token.SerialNumber));
        Assert.Equal(UnblockCredentialType.Puk, token.GetUnblockCredentialType());
        Assert.True(token.HasEscrowedPuk());
        token.Deleted = true;
        // For this token type, Deleted alone is not removed for good.
        Assert.False(token.IsRemovedForGood());
        token.Unassign();
        Assert.Equal(string.Empty, token.AssignedAlias + token.AssignedDomainEnding);

        var legacy = new DBShieldSecurityToken("tenant", "Joe", "contoso.com", "X1") { SecurityTokenType = SmartCardTypes.HidCrescendo4000, TemporaryPIN = "123456", Deleted = true };
        // The legacy type unblocks with a management key, escrows no PUK, and counts as removed
        // for good once deleted.
        Assert.Equal(UnblockCredentialType.ManagementKey, legacy.GetUnblockCredentialType());
        Assert.False(legacy.HasEscrowedPuk());
        Assert.True(legacy.IsRemovedForGood());
    }

    [Fact]
    public void IpRangesAndTestTraffic()
    {
        // An IPv4-mapped IPv6 address is checked against the IPv4 ranges.
        Assert.True(IpMatchService.IsIpInList("::ffff:192.168.17.5", AppConstants.RFC1918PrivateAddressRanges));
        Assert.True(IpMatchService.IsIpInList("172.31.255.255", AppConstants.RFC1918PrivateAddressRanges));
        Assert.False(IpMatchService.IsIpInList("172.32.0.1", AppConstants.RFC1918PrivateAddressRanges));
        Assert.True(IpMatchService.IsIpInList("10.20.31.1", ["bad", "", "10.20.16.0/20"]));
        Assert.False(IpMatchService.IsIpInList("10.20.32.1", ["10.20.16.0/20"]));
        Assert.True(IpMatchService.IsIpInList("2001:db8::7", ["2001:db8::7"]));
        // A prefix over 32 matches nothing, and an IPv6 range never matches an IPv4 address.
        Assert.False(IpMatchService.IsIpInList("10.0.0.1", ["10.0.0.0/33", "::/0"]));
        Assert.True(AllowedIPAddressModel.IsPrivateIPv4Address("192.168.1.1"));

        // Input is trimmed, four octets are needed, and the first must be 6.
        Assert.True(RadiusTestTrafficService.IsMerakiTestProbe(" 6.1.2.3 "));
        Assert.False(RadiusTestTrafficService.IsMerakiTestProbe("6.1.2"));
        Assert.False(RadiusTestTrafficService.IsMerakiTestProbe("7.1.2.3"));
    }

    [Fact]
    public void RejectReasons()
    {
        var counts = RadiusRejectReasonCatalog.CountMatches(["Error: Client timed out. Client was authenticated but failed to complete the authentication session.", "Incorrect Shared Secret", null, "Error: Client timed out. Client was authenticated but failed to complete the authentication session.", "something new"]);
        // Null and unknown messages are not counted, and the order follows neither the counts nor
        // the input.
        Assert.Equal([("IncorrectSharedSecret", 1), ("ClientTimedOut", 2)], counts.Select(c => (c.Reason.Key, c.Count)));
        // This text also begins with the general no-policy message, yet the more specific entry is
        // chosen.
        Assert.Equal("PasswordPolicyMissing", RadiusRejectReasonCatalog.Match("no matching access policies that allow password authentication for user x")!.Key);
        // MatchAll returns each reason once, however many messages hit it.
        Assert.Equal(["NoMatchingPolicy"], RadiusRejectReasonCatalog.MatchAll(["No matching access policies", "No matching access policies"]).Select(e => e.Key));
        Assert.Equal("No matching access policy", RadiusRejectReasonCatalog.GetDisplayName("nomatchingpolicy"));
        Assert.Equal("Other", RadiusRejectReasonCatalog.GetDisplayName("Other"));
        // Key lookup ignores case, but an unknown key is echoed back as given.
        Assert.Equal("other", RadiusRejectReasonCatalog.GetDisplayName("other"));
        // The fallback key is not a catalog entry.
        Assert.Null(RadiusRejectReasonCatalog.FindByKey(RadiusRejectReasonCatalog.OtherReasonKey));
    }

    [Fact]
    public void DashboardRangesAndBuckets()
    {
        var now = new DateTimeOffset(2026, 12, 13, 12, 0, 0, TimeSpan.Zero);
        Assert.True(NetworkDashboardRangeService.TryBuildRequest(" 24h ", now, out var day));
        Assert.Equal((now.AddHours(-24), DashboardBucketGranularity.OneHour), (day.DateFrom, day.Granularity));
        // Range keys are trimmed but case-sensitive, and "1y" is accepted only by the identity
        // dashboard.
        Assert.False(NetworkDashboardRangeService.TryBuildRequest("1H", now, out _));
        Assert.False(NetworkDashboardRangeService.TryBuildRequest("1y", now, out _));
        Assert.True(NetworkDashboardRangeService.TryBuildIdentityDashboardRequest("1y", now, out var year));
        Assert.Equal(DashboardBucketGranularity.OneDay, year.Granularity);

        var request = new NetworkDashboardRequestModel(now.AddMinutes(-90), now, DashboardBucketGranularity.OneHour);
        var filled = NetworkDashboardRangeService.FillEmptyBuckets([new(now.AddHours(-1), 2, 1), new(now.AddHours(-1), 1, 0), new(now.AddHours(-3), 5, 5), new(now.AddHours(-9), 7, 7)], request);
        // Filling starts at DateFrom floored to the hour: 10:30 becomes 10:00, so the empty -2h
        // bin is added. Earlier bins are kept, but the gaps before DateFrom stay unfilled.
        Assert.Equal(new[] { now.AddHours(-9), now.AddHours(-3), now.AddHours(-2), now.AddHours(-1), now }, filled.Select(b => b.TimeBin));
        // Bins with the same time are summed: 2+1 accepts and 1+0 rejects.
        Assert.Equal((3L, 1L), (filled[^2].Accepts, filled[^2].Rejects));
        // A range that ends before it starts throws.
        Assert.Throws<ArgumentException>(() => NetworkDashboardRangeService.FillEmptyBuckets([new(now, 1, 1)], new NetworkDashboardRequestModel(now, now.AddHours(-1), DashboardBucketGranularity.OneHour)));
    }

    [Fact]
    public void CyretroConnectNotifications()
    {
        var app = new DBClientApp("tenant", "user", "device-1", "Windows") { NewWifiProfilesNotified = "a; A;;b" };
        // The stored list is split on ';', trimmed, and freed of blanks and case-insensitive
        // duplicates.
        Assert.Equal(["a", "b"], CyretroConnectNotificationService.GetNotifiedProfileIds(app));
        // An id already present in another case changes nothing and returns false.
        Assert.False(CyretroConnectNotificationService.MarkProfilesNotified(app, ["B"]));
        Assert.True(CyretroConnectNotificationService.MarkProfilesNotified(app, [" c "]));
        // Writing back stores the normalized form.
        Assert.Equal("a;b;c", app.NewWifiProfilesNotified);
        // An id containing the separator throws, since it would split into two ids on read.
        Assert.Throws<ArgumentException>(() => CyretroConnectNotificationService.MarkProfilesNotified(app, ["d;e"]));

        var actions = new List<DBClientAppAction> { new("tenant", "user", "DEVICE-1") { ProfileID = "d" }, new("tenant", "user", "device-2") { ProfileID = "e" } };
        // Only this device's actions count, matched ignoring case. Already-notified ids and case
        // duplicates are dropped.
        Assert.Equal(["e", "f"], CyretroConnectNotificationService.GetProfileIdsNewToDevice(app, actions, ["a", "d", "e", "f", "F"]));
    }
}
