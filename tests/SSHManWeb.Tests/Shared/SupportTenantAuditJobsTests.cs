using System.Security.Claims;
using System.Text;
using System.Text.Json;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Tests.Shared;

/// <summary>
/// Support text, tenants and plans, exports and dates, logs, change audits and SIEM events.
/// </summary>
public class SupportTenantAuditJobsTests
{
    [Fact]
    public void NormalizeKeepsSafeLinksAndDropsOthers()
    {
        string reply = "Here is **the guide**: [Setup](https://docs.example/setup) and [bad](http://evil.example).\n\n\n\nSee javascript:alert(1).\n[1]: https://docs.example/ref \"Reference\"\n";
        Assert.Equal("Here is the guide: Setup (https://docs.example/setup) and bad.\n\nSee .", SupportTextFormatter.Normalize(reply));
        Assert.Contains("[Setup](https://docs.example/setup)", SupportTextFormatter.Normalize(reply, keepsLinkText: true));
        var source = Assert.Single(SupportTextFormatter.ExtractSourceLinks(reply));
        Assert.Equal(("Reference", "https://docs.example/ref"), (source.Title, source.Url));
        Assert.Empty(SupportTextFormatter.ExtractSourceLinks("[2]: http://insecure.example"));
    }

    [Fact]
    public void RemoveDraftWrapperKeepsOnlyTheReply()
    {
        string wrapped = "Here is a suggested reply for you:\n---\nHello, your CA is ready.\n\nBest regards\n---\nNote: edit before sending.";
        Assert.Equal("Hello, your CA is ready.\n\nBest regards", SupportTextFormatter.RemoveDraftWrapper(wrapped));
        Assert.Equal("Intro\n---\nBody", SupportTextFormatter.RemoveDraftWrapper(" Intro\r\n---\r\nBody "));
        Assert.Equal("Hello", SupportTextFormatter.RemoveDraftWrapper("Draft reply:\nHello"));
        Assert.Equal("Inner", SupportTextFormatter.RemoveDraftWrapper("Draft:\n---\nSuggested reply:\n---\nInner\n---\nnote\n---\nnote"));
        Assert.Equal(string.Empty, SupportTextFormatter.RemoveDraftWrapper("  "));
    }

    [Fact]
    public void TokenizeSplitsOnlySafeHttpsLinks()
    {
        var bare = SupportTextFormatter.Tokenize("Open https://portal.example/x. Or \"https://quoted.example\"");
        Assert.Equal([(false, "Open "), (true, "https://portal.example/x"), (false, ". Or \""), (true, "https://quoted.example"), (false, "\"")], bare.Select(s => (s.IsLink, s.Text)));

        var labelled = SupportTextFormatter.Tokenize("See [the docs](https://docs.example) or \"https://quoted.example\" or [x](https://u:p@evil.example)", allowsLinkText: true);
        Assert.Equal((true, "the docs", "https://docs.example"), (labelled[1].IsLink, labelled[1].Text, labelled[1].Url));
        Assert.Contains(labelled, s => !s.IsLink && s.Text == "\"https://quoted.example\"");
        Assert.DoesNotContain(labelled, s => s.IsLink && s.Url.Contains("evil"));
    }

    [Fact]
    public void MarkdownBlocks()
    {
        string text = "# Steps\n3. First\n4. **Second** with [link](https://docs.example)\n- bullet\n\nParagraph one\nline two\n---\nEnd";
        var blocks = SupportTextFormatter.GetMarkdownBlocks(text, allowsLinkText: true);
        Assert.Equal([SupportTextBlockKind.Heading, SupportTextBlockKind.NumberedList, SupportTextBlockKind.BulletList, SupportTextBlockKind.Paragraph, SupportTextBlockKind.Separator, SupportTextBlockKind.Paragraph], blocks.Select(b => b.Kind));
        Assert.Equal("Steps", blocks[0].Lines[0][0].Segment.Text);
        Assert.Equal(3, blocks[1].FirstListNumber);
        Assert.Equal(2, blocks[1].Lines.Count);
        var second = blocks[1].Lines[1];
        Assert.Equal(("Second", true), (second[0].Segment.Text, second[0].IsBold));
        Assert.True(second[^1].Segment.IsLink);
        Assert.Equal(2, blocks[3].Lines.Count);
        Assert.Equal(1, blocks[2].FirstListNumber);
    }

    [Theory]
    [InlineData("Read [the setup guide](https://docs.example/setup).", false)]
    [InlineData("Read [docs.example/setup](https://docs.example/setup).", true)]
    [InlineData("Read https://docs.example/setup now.", true)]
    [InlineData("Read \"https://docs.example/setup\" now.", false)]
    [InlineData("Read [ｅｘａｍｐｌｅ．ｃｏｍ](https://docs.example).", true)]
    [InlineData("Go to www.exa\u200Bmple.com", true)]
    public void LinksWithoutLinkText(string text, bool flagged)
    {
        Assert.Equal(flagged, SupportTextFormatter.HasLinkWithoutLinkText(text));
    }

    [Fact]
    public void RemoveLinksOutsideAllowedDomains()
    {
        string[] allowed = ["docs.example", "portal.example."];
        Assert.Equal("[Guide](https://a.docs.example/g) and Other, plain  end.", SupportTextFormatter.RemoveLinksOutside("[Guide](https://a.docs.example/g) and [Other](https://evil-docs.example/x), plain https://bad.example end.", allowed));
        Assert.True(SupportTextFormatter.IsHttpsUrlOnAllowedDomain("https://PORTAL.example/x", allowed));
        Assert.False(SupportTextFormatter.IsHttpsUrlOnAllowedDomain("https://baddocs.example", allowed));
        Assert.False(SupportTextFormatter.IsHttpsUrlOnAllowedDomain("http://docs.example", allowed));
    }

    [Fact]
    public void RedactionReceiptsAndPriority()
    {
        string redacted = SupportTextRedactionService.Redact("apiKey=abc123; yubikey=5 db_password: \"p w\" url https://joe:hunter2@host.example jwt eyJhbGciOiJI.eyJzdWIiOiIx.sig");
        Assert.Equal("apiKey=[redacted]; yubikey=5 db_password: [redacted] url https://joe:[redacted]@host.example jwt [redacted]", redacted);
        Assert.Equal("[redacted]", SupportTextRedactionService.Redact("-----BEGIN PRIVATE KEY-----\nMIIE"));
        Assert.Equal("keyboard layout", SupportTextRedactionService.Redact("keyboard layout"));
        Assert.Equal(string.Empty, SupportTextRedactionService.Redact(null));

        string receipt = SupportTicketReceiptService.BuildBillingReceipt(42);
        Assert.Equal("Support request received. Your ticket number is #42.", receipt);
        Assert.Equal("Thanks. Your ticket number is #42.", SupportTicketReceiptService.AddTicketNumberToConfirmation("Thanks.  ", new APIResultModel(true, receipt)));
        Assert.Equal("Thanks.", SupportTicketReceiptService.AddTicketNumberToConfirmation("Thanks.", new APIResultModel(false, receipt)));
        Assert.Equal("Thanks.", SupportTicketReceiptService.AddTicketNumberToConfirmation("Thanks.", new APIResultModel(true, "Your ticket number is #0.")));

        Assert.Equal(SupportPriority.Urgent, SupportPriorityMapper.FromPlanLevel("2"));
        Assert.Equal(SupportPriority.BusinessHours, SupportPriorityMapper.FromPlanLevel(" 2"));
        Assert.Equal(SupportPriority.Within24Hours, SupportPriorityMapper.FromPlanLevel(1));
    }

    private static ClaimsPrincipal User(params (string Type, string Value)[] claims) =>
        new(new ClaimsIdentity(claims.Select(c => new Claim(c.Type, c.Value)), "test"));

    [Fact]
    public void SignedInUserAndChatStart()
    {
        string tenant = Guid.NewGuid().ToString();
        var member = SupportSignedInUserService.GetSignedInUser(User(("name", "Ada"), ("email", "ada@contoso.onmicrosoft.com"), ("tid", tenant), ("oid", "o1"), ("upn", "ada@contoso.com")));
        Assert.Equal(("Ada", "ada@contoso.com", true, "ada@contoso.onmicrosoft.com"), (member.DisplayName, member.Email, member.IsEmailVerified, member.DirectoryEmail));
        Assert.True(SupportSignedInUserService.IsSignedInToTenant(member, tenant.ToUpperInvariant()));
        Assert.True(SupportSignedInUserService.IsContactEmailVerified("ADA@contoso.com", member));

        var guest = SupportSignedInUserService.GetSignedInUser(User(("email", "bob@fabrikam.com"), ("idp", "live.com"), ("upn", "bob_fabrikam.com#EXT#@contoso.onmicrosoft.com")));
        Assert.Equal(("bob@fabrikam.com", false), (guest.Email, guest.IsEmailVerified));
        Assert.False(SupportSignedInUserService.IsContactEmailVerified("bob@fabrikam.com", guest));
        var verified = SupportSignedInUserService.GetSignedInUser(User(("email", "bob@fabrikam.com"), ("xms_edov", "true"), ("idp", "live.com")));
        Assert.True(verified.IsEmailVerified);

        var start = SupportChatStartRequestService.BuildStartRequest(new SupportSignedInUserModel("Ada\u202E", "not an email", true, "o1", tenant), SupportProduct.EZCA, "portal", 2, null!);
        Assert.Equal(("", "", false, SupportPriority.Urgent, ""), (start.UserDisplayName, start.UserEmail, start.UserEmailVerified, start.Priority, start.PageUrl));
    }

    [Fact]
    public void TenantsPlansActorsTiersAndMasks()
    {
        Assert.Equal("Hi Ada, sub S in T $name$", TenantEmailService.PersonalizeEmailBody("Hi $NAME$, sub $SUBID$ in $TenantID$ $name$", "S", "T", "Ada"));
        Assert.Equal(["AbC", "def"], TenantEmailService.GetTenantIDsNotFound([" AbC", "abc", "xyz", "def"], ["XYZ "]));
        string tenant = Guid.NewGuid().ToString();
        Assert.True(TenantEmailValidationService.ValidateTenantEmailRequest(new TenantEmailRequest([tenant], "Subject", "Body")).Success);
        Assert.Equal("Error: Subject is empty", TenantEmailValidationService.ValidateTenantEmailRequest(new TenantEmailRequest([], " ", "")).Message);
        Assert.Equal("Error: Invalid Tenant ID", TenantEmailValidationService.ValidateTenantEmailRequest(new TenantEmailRequest([tenant, "x"], "S", "B")).Message);

        var plan = new PlanModel { TenantsAllowed = ",a, ,b" };
        Assert.True(PrivatePlanTenantsService.AddTenantID(plan, "{" + tenant.ToUpperInvariant() + "}").Success);
        Assert.Equal("a,b," + tenant, plan.TenantsAllowed);
        Assert.False(PrivatePlanTenantsService.AddTenantID(plan, tenant).Success);
        Assert.False(PrivatePlanTenantsService.AddTenantID(plan, "nope").Success);
        PrivatePlanTenantsService.RemoveTenantID(plan, "a");
        Assert.Equal(["b", tenant], PrivatePlanTenantsService.GetTenantIDs(plan.TenantsAllowed));

        var msp = new UserInfoFromClaimsModel(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Partner Joe", "joe@msp.example", "User");
        UserInfoFromClaimsModel actor = MSPActorService.BuildActor(msp, tenant);
        Assert.Equal((tenant, msp.UserGuid, $"Partner Joe (MSP {msp.TenantId})", "MSP"), (actor.TenantId, actor.UserGuid, actor.UserName, actor.Type));
        Assert.Contains("E1602", MSPActorService.ValidateMSPUser(new UserInfoFromClaimsModel(tenant, "x", null!, null!, "User")).Message);
        Assert.Throws<ArgumentException>(() => MSPActorService.BuildActor(msp, "not-a-tenant"));

        Assert.Equal([250, 400, 0], new[] { 350, 900, 50 }.Select(usage => TierUnitsService.GetUnitsInTier(usage, 100, 500)));
        Assert.Equal("a***@Example.test", EmailAddressMasker.Mask(" ada@Example.test "));
        Assert.Equal("***@example.test", EmailAddressMasker.Mask("@example.test"));
        Assert.Equal("example.test", EmailAddressMasker.GetSafeDomain("a@EXAMPLE.test"));
        Assert.Null(EmailAddressMasker.GetSafeDomain("a@exämple.test"));
        Assert.Equal("a_b+c@example.test", EmailAddressMasker.GetSafeEmailAddress("a_b+c@Example.test"));
        Assert.Null(EmailAddressMasker.GetSafeEmailAddress("a__b@example.test"));
    }

    private static async IAsyncEnumerable<IEnumerable<string?>> Rows(int count)
    {
        for (int i = 0; i < count; i++)
        {
            await Task.Yield();
            yield return [i.ToString(), "=cmd", "a,\"b\""];
        }
    }

    [Fact]
    public async Task CsvExportRoundTrips()
    {
        Assert.Equal("'=SUM(A1),\"a,b\",\"a\"\"b\",,a=1", CsvExportService.BuildRow(["=SUM(A1)", "a,b", "a\"b", null, "a=1"]));
        Assert.Equal(["=SUM(A1)", "a,b", "a\"b", "", "'a"], CsvExportService.ParseRow("'=SUM(A1),\"a,b\",\"a\"\"b\",,'a"));
        Assert.Equal([["h1", "h2"], ["x\ny", "z"], [""]], CsvExportService.ParseDocument("h1,h2\r\n\"x\ny\",z\n"));

        var stream = new MemoryStream();
        await CsvExportService.WriteAsync(stream, ["n", "f", "q"], Rows(501));
        var rows = CsvExportService.ParseDocument(Encoding.UTF8.GetString(stream.ToArray()));
        Assert.Equal(503, rows.Count);
        Assert.Equal(["500", "=cmd", "a,\"b\""], rows[501]);
        Assert.True(stream.CanWrite);

        var request = new AuditGitHubAccessModel(new DBGitHubRequests { TenantId = "t", RequestDate = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), RequestorFriendlyName = "-Joe", RequestorOId = "o", Certificate = "c", UserPublicKey = "k", CertificateSerialNumber = 7 });
        var csv = CsvExportService.ParseDocument(AuditGitHubAccessExportRow.BuildCsv([request]));
        Assert.Equal(AuditGitHubAccessExportRow.ColumnHeaders, csv[0]);
        Assert.Equal(["t", "2026-01-02T03:04:05.0000000Z", "-Joe", "o", "c", "k", "7"], csv[1]);
        Assert.Equal(string.Empty, CsvExportService.BuildCsv(Array.Empty<PlanModel>()));
    }

    [Fact]
    public void DatesRangesSearchLogsAndWaits()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        try
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            Assert.Equal("01/02/2026 03:04:05 UTC", DateFormatter.FormatLabelledUtcDateTime(new DateTimeOffset(2026, 1, 2, 4, 4, 5, TimeSpan.FromHours(1))));
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Assert.Equal("DD/MM/YYYY", DateFormatter.DatePatternHint);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(DateTimeKind.Utc, DateFormatter.AsUtc(new DateTime(2026, 1, 2)).UtcDateTime.Kind);

        var picked = new AuditRequestModel(new AuditRequestModel { PageNumber = 3 }, new DateTime(2026, 3, 28), new DateTime(2026, 3, 29));
        var utc = AuditDateRangeService.BuildUtcAuditRequestForPickedDays(picked, TimeZoneInfo.FindSystemTimeZoneById("Europe/Paris"));
        Assert.Equal((new DateTime(2026, 3, 27, 23, 0, 0), new DateTime(2026, 3, 29, 21, 59, 59).AddTicks(9999999), 3), (utc.DateFrom!.Value, utc.DateTo!.Value, utc.PageNumber));
        var open = AuditDateRangeService.BuildUtcAuditRequestForPickedDays(new AuditRequestModel { PageNumber = 2 }, TimeZoneInfo.Utc);
        Assert.Equal((null, 2), (open.DateFrom, open.PageNumber));

        Assert.True(TableSearchService.MatchesSearchText(" ADA ", null, "Ada Lovelace"));
        Assert.False(TableSearchService.MatchesSearchText("bob", null, "Ada"));
        Assert.True(TableSearchService.MatchesSearchText("", null));
        Assert.Equal("ab", LogSanitizerService.SanitizeForLog("a\r\nb"));

        var clock = new ManualClock(new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero));
        Assert.True(MinimumResponseTimeService.WaitUntilElapsedAsync(clock.GetUtcNow().AddMilliseconds(-600), TimeSpan.FromMilliseconds(500), clock).IsCompleted);
        Assert.False(MinimumResponseTimeService.WaitUntilElapsedAsync(clock.GetUtcNow().AddMilliseconds(-200), TimeSpan.FromMilliseconds(500), clock).IsCompleted);
    }

    private sealed class ManualClock(DateTimeOffset now) : TimeProvider
    {
        public override DateTimeOffset GetUtcNow() => now;
    }

    private static readonly UserInfoFromClaimsModel Admin = new(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Admin", "admin@contoso.example", "User");

    [Fact]
    public void ChangeAuditsListTheFieldsThatDiffer()
    {
        var oldParent = new DBShieldIdentitySubParent { TenantID = "t", SubscriptionID = "s", ProfileID = "p", PinRetries = 4, IssuingPEMCertificate = "A" };
        var newParent = new DBShieldIdentitySubParent(oldParent) { PinRetries = 6, IssuingPEMCertificate = "B" };
        var related = DBIdentityParentChangedAudit.GetLegacySmartCardDefaultsChanges(
            new DBShieldLegacySmartCardDefaults { TenantID = "t", SubscriptionID = "s", SmartCardProvider = "X", Pin = "1" },
            new DBShieldLegacySmartCardDefaults { TenantID = "t", SubscriptionID = "s", SmartCardProvider = "X", Pin = "2", PUK = "9" });
        var audit = new DBIdentityParentChangedAudit(oldParent, newParent, Admin, "Update", related);
        var changes = JsonSerializer.Deserialize<List<AuditFieldChange>>(audit.Changes)!;
        Assert.Equal([("PinRetries", "4", "6"), ("LegacySmartCardDefaults.X.Pin", "Set", "Replaced"), ("LegacySmartCardDefaults.X.PUK", "Not set", "Set")], changes.Select(c => (c.Field, c.OldValue, c.NewValue)));
        Assert.Equal(5, new ShieldIdentityDomainSIEMEvent(audit).EventID);
        Assert.False(new DBIdentityParentChangedAudit(oldParent, new DBShieldIdentitySubParent(oldParent), Admin, "Update").HasChanges);
        var created = new DBIdentityParentChangedAudit(null!, newParent, Admin, "Create");
        Assert.Contains(JsonSerializer.Deserialize<List<AuditFieldChange>>(created.Changes)!, c => c.Field == "PinRetries" && c.OldValue == null && c.NewValue == "6");

        var oldDomain = new DBShieldIdentityDomain { TenantID = "t", SubscriptionID = "s", ProfileID = "p", DomainID = "d", DomainName = "contoso.com", GovID = false };
        var newDomain = new DBShieldIdentityDomain { TenantID = "t", SubscriptionID = "s", ProfileID = "p", DomainID = "d", DomainName = "contoso.com", GovID = true, KeySlot = oldDomain.KeySlot, KeyType = oldDomain.KeyType, SecondaryKeySlot = oldDomain.SecondaryKeySlot };
        var domainAudit = new DBIdentityDomainChangedAudit(oldDomain, [], newDomain, [new("fabrikam.com")], Admin, "Update");
        var domainEvent = new ShieldIdentityDomainSIEMEvent(domainAudit);
        Assert.Equal((6, "d", Admin.UserGuid, "Admin"), (domainEvent.EventID, domainEvent.DomainID, domainEvent.ActorID, domainEvent.ActorName));
        Assert.Equal(["AdditionalDomainEndings", "GovID"], JsonSerializer.Deserialize<List<AuditFieldChange>>(domainEvent.Changes)!.Select(c => c.Field).Order());

        var altEvent = new ShieldIdentityDomainSIEMEvent(new DBIdentityAltAccountChangedAudit { DomainID = "d", AltDomainID = "a", ChangedBy = "u" });
        Assert.Equal((7, "CyretroIdentityAltAccountChanged", "a", "u"), (altEvent.EventID, altEvent.EventName, altEvent.AltDomainID, altEvent.ActorID));
    }

    [Fact]
    public void SecurityTokenAndSubscriptionEvents()
    {
        var token = new DBShieldSecurityToken("t", "joe", "contoso.com", "ab12") { SecurityTokenType = SmartCardTypes.YK5C, AttestationCert = "PEM" };
        var changed = new ShieldSecurityTokenSIEMEvent(new DBShieldSecurityTokenChangedAudit(token, Admin, "Assign"));
        Assert.Equal((15, "CyretroSecurityTokenChanged", "AB12", true, Admin.UserGuid), (changed.EventID, changed.EventName, changed.SerialNumber, changed.Attested, changed.ActorID));
        var registered = new ShieldSecurityTokenSIEMEvent(Admin, "reg", 2, 3, [new(), new()]);
        Assert.Equal(((int)SIEMTypeEnum.CyretroSecurityTokensRegistered, 2, 3, 2), (registered.EventID, registered.Part, registered.PartCount, registered.SecurityTokenCount));
        var replay = new ShieldSecurityTokenSIEMEvent("t", "CD34", new DBShieldUsedSmartCardCert { CertSerialNumber = "99", SecurityTokenSerialNumber = "AB12" }, "u", "User", "MFAAuth");
        Assert.Equal(((int)SIEMTypeEnum.CyretroSecurityTokenAttestationReplay, "99", "AB12"), (replay.EventID, replay.ReplayedAttestation, replay.FirstUsedSerialNumber));
        var completed = new ShieldSecurityTokenUnblockSIEMEvent(new DBShieldPUKChangedAudit(), token, "r");
        var failed = new ShieldSecurityTokenUnblockSIEMEvent(new DBShieldPUKChangedAudit(), token, "r", true, 3);
        Assert.Equal(4, new[] { registered.EventID, replay.EventID, completed.EventID, failed.EventID }.Distinct().Count());

        var deployed = new DBDeployedSubscription { TenantID = "t", SubscriptionID = "s", PlanID = "basic", SubscriptionName = "Prod", Activated = true };
        var planChange = new DBAdminSubscriptionChangeAudit(deployed, "pro", 2, Admin, "Plan", "upgrade");
        Assert.Equal(("basic", "pro", "Admin"), (planChange.PreviousPlanID, planChange.NewPlanID, planChange.ChangedBy));
        var oldSub = new DBShieldSubModel(deployed, 1);
        var newSub = new DBShieldSubModel(deployed, 1) { FriendlyName = "Production", Active = false };
        var subAudit = new DBSubscriptionChangedAuditModel(oldSub, newSub, Admin, [new("u1", "Ann", "User")], [], true, "Edit");
        Assert.Equal([("FriendlyName", "Prod", "Production"), ("Active", "True", "False")], JsonSerializer.Deserialize<List<SubscriptionFieldChange>>(subAudit.Changes)!.Select(c => (c.Field, c.OldValue, c.NewValue)));
    }

    [Fact]
    public void UpsellsAndLogAnalyticsSiem()
    {
        var upsell = new CancellationUpsell("Talk to us", "msg", "Book", "https://book.example", [RadiusConstants.CancellationReasonOptions[3].Reason]);
        Assert.True(upsell.IsShownForReason("Too expensive"));
        Assert.False(upsell.IsShownForReason("too expensive"));
        Assert.False(new CancellationUpsell("t", "m", "Book", " ", null!).ShowLink);

        string workspace = "/subscriptions/s/resourceGroups/rg/providers/Microsoft.OperationalInsights/workspaces/w";
        Assert.True(new DBSubscriptionInfo { SIEMConnected = true, SIEMType = "Sentinel", SIEMID = workspace, SIEMKeyLocation = "westeurope" }.IsNewLogAnalyticsSiem());
        Assert.False(new DBSubscriptionInfo { SIEMConnected = true, SIEMType = "Sentinel", SIEMID = workspace, SIEMKeyLocation = "https://vault.example" }.IsNewLogAnalyticsSiem());
        Assert.False(new DBShieldSubModel { SIEMConnected = true, SIEMType = "sentinel", SIEMID = workspace, SIEMKeyLocation = "eastus" }.IsNewLogAnalyticsSiem());
    }
}
