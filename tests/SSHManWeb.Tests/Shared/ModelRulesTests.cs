/*
 * Exercises the shared model rules with xUnit facts and theories. The areas covered are RADIUS
 * access policy defaults, TEAP chaining, moving and inserting rule priorities, the automatic order
 * of a network profile's policies, equality and hashing of value models, and step-by-step identity
 * onboarding state. Each test builds its models in memory, calls the static helpers and instance
 * methods in sequence, and asserts the changed state after each call. No state is shared between
 * tests, and the Profile helper gives each caller a fresh network profile.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Tests.Shared;

/// <summary>
/// The access policy, network profile and identity onboarding rules the web app calls.
/// </summary>
public class ModelRulesTests
{
    /// <summary>
    /// Builds a profile whose AccessPolicies list holds the given policies in argument order. The
    /// SSID set here is what EnsureCyretroConnectPolicy later appends to the connect policy's name.
    /// </summary>
    private static NetworkProfile Profile(params RADIUSAccessPolicyModel[] policies) => new()
    {
        PolicyName = "Office", SubscriptionID = Guid.NewGuid().ToString(), SSID = "OfficeWiFi", AccessPolicies = [.. policies],
    };

    [Fact]
    public void DeviceAndUserPolicyDefaultsAndTeapChaining()
    {
        // The group list holds one ID padded with spaces, the same ID in lowercase and a blank
        // entry. The machine-stage assert below shows they end up as a single trimmed, lowercase
        // ID with the blank dropped.
        var policy = new RADIUSAccessPolicyModel(0, "p", "s", "Devices") { GroupIDs = [" 0F8FAD5B-D9CB-469F-A165-70867728950E ", "0f8fad5b-d9cb-469f-a165-70867728950e", ""], CheckGroupMembership = true };
        // After this call the policy authorizes on the DNS subject alternate name and counts as a
        // device policy, so IsUser is false.
        RADIUSAccessPolicyModel.ModifyDevicePolicy(policy);
        Assert.Equal(("Subject Alternate Name (DNS)", "Intune Device ID", false), (policy.AuthorizationCertificateAttribute, policy.AuthorizationCertificateObjectType, policy.IsUser));

        // Enabling chaining moves the groups into the machine stage and empties the top-level
        // list, while CheckGroupMembership stays true. The user stage authorizes on the UPN
        // subject alternate name, and this device policy allows device-only access, unlike the
        // user policy below.
        policy.EnableTeapChaining();
        Assert.True(policy.IsTeapChainedPolicy());
        Assert.Empty(policy.GroupIDs);
        Assert.True(policy.CheckGroupMembership);
        Assert.Equal(["0f8fad5b-d9cb-469f-a165-70867728950e"], policy.TeapChaining!.MachineStage.GroupIDs);
        Assert.Equal("Subject Alternate Name (UPN)", policy.TeapChaining.UserStage.AuthorizationCertificateAttribute);
        Assert.True(policy.TeapChaining.AllowDeviceOnlyAccess);
        // While chained, the object answering the group check for assignment is the machine stage
        // rather than the policy itself.
        Assert.Same(policy.TeapChaining.MachineStage, policy.GetGroupCheckForAssignment());

        // The chaining object is kept so the test can show that disabling and re-enabling brings
        // back the same instance, not a new one.
        var chaining = policy.TeapChaining;
        // Disabling moves the machine-stage groups back onto the policy, which again answers the
        // group check.
        policy.DisableTeapChaining();
        Assert.Null(policy.TeapChaining);
        Assert.Equal(["0f8fad5b-d9cb-469f-a165-70867728950e"], policy.GroupIDs);
        Assert.Same(policy, policy.GetGroupCheckForAssignment());
        policy.EnableTeapChaining();
        Assert.Same(chaining, policy.TeapChaining);

        // A chained user policy disallows device-only access, and its user stage has an empty
        // certificate object type.
        var user = new RADIUSAccessPolicyModel(1, "p", "s", "Users");
        RADIUSAccessPolicyModel.ModifyUserPolicy(user);
        user.EnableTeapChaining();
        Assert.False(user.TeapChaining!.AllowDeviceOnlyAccess);
        Assert.Equal(string.Empty, user.TeapChaining.UserStage.AuthorizationCertificateObjectType);
    }

    /// <summary>
    /// For a resource group scope the parent is the leading subscription part, so
    /// "sub1/resourceGroups/rg1" gives "sub1". A tenant scope yields "tenant1", which is both its
    /// scope GUID and the tenant passed in. Both summary constructors must agree on the policy
    /// type.
    /// </summary>
    [Theory]
    [InlineData("ResourceGroup", "sub1/resourceGroups/rg1", "sub1")]
    [InlineData("Tenant", "tenant1", "tenant1")]
    public void AzurePolicyScopeParent(string scopeType, string scopeGuid, string parent)
    {
        var azurePolicy = new AzurePolicyModel { ScopeType = scopeType, ScopeGuid = scopeGuid };
        var policy = new DBAzurePolicyModel(azurePolicy, "tenant1");
        Assert.Equal(parent, policy.ScopeParentGuid);
        Assert.Equal(new PolicySummaryModel(policy, false).PolicyType, new PolicySummaryModel(azurePolicy).PolicyType);
    }

    [Fact]
    public void RulePrioritiesMoveAndInsert()
    {
        var p0 = new RADIUSAccessPolicyModel(0, "p", "s", "a");
        var p1 = new RADIUSAccessPolicyModel(1, "p", "s", "b");
        var p2 = new RADIUSAccessPolicyModel(2, "p", "s", "c");
        var p3 = new RADIUSAccessPolicyModel(3, "p", "s", "d");
        List<RADIUSAccessPolicyModel> policies = [p0, p1, p2, p3];
        // The result is 4 here, one past the highest priority of 3, and 0 for an empty list.
        Assert.Equal(4, RADIUSAccessPolicyModel.NextRulePriority(policies));
        Assert.Equal(0, RADIUSAccessPolicyModel.NextRulePriority([]));

        // Moving p1 into p3's place gives p1 priority 3 and shifts p2 and p3 down one. The list
        // order itself is unchanged, so the values read 0, 3, 1, 2.
        Assert.True(RADIUSAccessPolicyModel.TryMoveToPlaceOf(policies, p1, p3));
        Assert.Equal([0, 3, 1, 2], policies.Select(p => p.RulePriority));
        // Moving p1 (now 3) into p0's place 0 gives it 0 and shifts p0, p2 and p3 up one, giving
        // 1, 0, 2, 3.
        Assert.True(RADIUSAccessPolicyModel.TryMoveToPlaceOf(policies, p1, p0));
        Assert.Equal([1, 0, 2, 3], policies.Select(p => p.RulePriority));

        var q2 = new RADIUSAccessPolicyModel(2, "p", "s", "x");
        var q3 = new RADIUSAccessPolicyModel(3, "p", "s", "y");
        var q5 = new RADIUSAccessPolicyModel(5, "p", "s", "z");
        var inserted = new RADIUSAccessPolicyModel(9, "p", "s", "new");
        // Inserting at 2 pushes q2 to 3 and q3 to 4. The shift stops at the free priority 4, so q5
        // keeps 5.
        Assert.True(RADIUSAccessPolicyModel.TryInsertAtRulePriority([q2, q3, q5, inserted], inserted, 2));
        Assert.Equal([2, 3, 4, 5], new[] { inserted, q2, q3, q5 }.Select(p => p.RulePriority));
        var top = new RADIUSAccessPolicyModel(int.MaxValue, "p", "s", "top");
        // Inserting at int.MaxValue would push top past int.MaxValue, so the call returns false
        // instead.
        Assert.False(RADIUSAccessPolicyModel.TryInsertAtRulePriority([top, inserted], inserted, int.MaxValue));
        // A target that is not in the list throws ArgumentException rather than returning false.
        Assert.Throws<ArgumentException>(() => RADIUSAccessPolicyModel.TryMoveToPlaceOf([p0], p0, p1));
    }

    [Fact]
    public void CyretroConnectPoliciesFollowTheirProfilesInOrder()
    {
        var device = new RADIUSAccessPolicyModel(4, "p", "s", AppConstants.DeviceAccessPolicyName) { GroupIDs = ["g1"] };
        var mab = new RADIUSAccessPolicyModel(1, "p", "s", AppConstants.MACAddressBypassAccessPolicyName);
        var userPolicy = new RADIUSAccessPolicyModel(7, "p", "s", AppConstants.UserAccessPolicyName) { GroupIDs = ["g1", "G2"] };
        var profile = Profile(device, mab, userPolicy);
        profile.AssignToAllLicensedUsers = false;
        profile.AssignedUsers = [new("u1", "Joe", "User"), new("sp", "App", "ServicePrincipal"), new("g3", "Staff", "Group")];
        // Users and groups are kept in input order, and the service principal is dropped.
        Assert.Equal(["u1", "g3"], RADIUSAccessPolicyModel.GetAssignedObjectIDs(profile));
        // The IDs come from the policies' groups: g1, which two policies share, appears once, and
        // G2 keeps its case.
        Assert.Equal(["g1", "G2"], RADIUSAccessPolicyModel.GetWizardAccessPolicyObjectIDs(profile.AccessPolicies));

        profile.CyretroConnectEnabled = true;
        profile.CyretroConnectAssignToAllLicensedUsers = false;
        profile.CyretroConnectUsers = [new("g9", "Staff", "Group")];
        // The first call appends the policy and returns true. Its priority is one past the highest
        // existing one (7 + 1 = 8), it is a user policy, and it checks membership against the
        // assigned group.
        Assert.True(RADIUSAccessPolicyModel.EnsureCyretroConnectPolicy(profile));
        RADIUSAccessPolicyModel connect = profile.AccessPolicies[^1];
        Assert.Equal(AppConstants.CyretroConnectAccessPolicyName + " - OfficeWiFi", connect.PolicyName);
        Assert.Equal((8, true, true), (connect.RulePriority, connect.IsUser, connect.CheckGroupMembership));
        Assert.Equal(["g9"], connect.GroupIDs);
        Assert.True(profile.IsCyretroConnectAccessPolicy(connect));
        // A second call finds the existing policy, returns false and adds nothing, so the count
        // stays at four.
        Assert.False(RADIUSAccessPolicyModel.EnsureCyretroConnectPolicy(profile));
        Assert.Equal(4, profile.AccessPolicies.Count);

        // An existing policy takes its assignment as a new one does: users count, and all licensed users clears the groups.
        profile.CyretroConnectUsers = [new("u3", "Ann", "User")];
        Assert.False(RADIUSAccessPolicyModel.EnsureCyretroConnectPolicy(profile));
        Assert.Equal(["u3"], connect.GroupIDs);
        Assert.True(connect.CheckGroupMembership);
        // Both users and groups are taken, in the order given.
        profile.CyretroConnectUsers = [new("u2", "Bob", "User"), new("g9", "Staff", "Group")];
        RADIUSAccessPolicyModel.EnsureCyretroConnectPolicy(profile);
        Assert.Equal(["u2", "g9"], connect.GroupIDs);
        // Besides emptying the groups, all licensed users also turns CheckGroupMembership off.
        profile.CyretroConnectAssignToAllLicensedUsers = true;
        RADIUSAccessPolicyModel.EnsureCyretroConnectPolicy(profile);
        Assert.Empty(connect.GroupIDs);
        Assert.False(connect.CheckGroupMembership);

        // The existing priority values 1, 4, 7 and 8 are kept but handed out as device, user,
        // connect, then MAC address bypass. MAB therefore moves from first place to last.
        RADIUSAccessPolicyModel.EnforceAutomaticPolicyOrder(profile.AccessPolicies);
        Assert.Equal([1, 4, 7, 8], new[] { device, userPolicy, connect, mab }.Select(p => p.RulePriority));

        // With the feature disabled, the call removes the connect policy and still returns false.
        profile.CyretroConnectEnabled = false;
        Assert.False(RADIUSAccessPolicyModel.EnsureCyretroConnectPolicy(profile));
        Assert.DoesNotContain(connect, profile.AccessPolicies);
    }

    [Fact]
    public void ValueModelsHashAsTheyCompareAndPlansKeepTheirStripeFlag()
    {
        var owner = new DBBillingOwners(new AADObjectModel("u1", "Ada", "User"), "s1");
        // Owners compare on object ID and subscription. A changed display name still counts as a
        // duplicate, while another subscription does not.
        Assert.Single(new HashSet<DBBillingOwners> { owner, new(new AADObjectModel("u1", "Ada L.", "User"), "s1") });
        Assert.Equal(2, new HashSet<DBBillingOwners> { owner, new(new AADObjectModel("u1", "Ada", "User"), "s2") }.Count);

        var alice = new LinuxPrincipalModel { PrincipalName = "alice", Sudo = true };
        // The copy constructor yields an equal principal, and a different Sudo flag makes it
        // distinct.
        Assert.Single(new HashSet<LinuxPrincipalModel> { alice, new(alice) });
        Assert.Equal(2, new HashSet<LinuxPrincipalModel> { alice, new(alice) { Sudo = false } }.Count);

        var ca = new ServerCAModel { SubjectName = "CN=radius", Thumbprint = "AB12" };
        var sameCa = new ServerCAModel { SubjectName = "CN=radius", Thumbprint = "AB12" };
        // Both object.Equals and the hash set treat same-valued CAs as one entry, and a different
        // thumbprint makes a second entry.
        Assert.True(((object)ca).Equals(sameCa));
        Assert.Single(new HashSet<ServerCAModel> { ca, sameCa });
        Assert.Equal(2, new HashSet<ServerCAModel> { ca, new() { SubjectName = "CN=radius", Thumbprint = "CD34" } }.Count);

        var request = new DBAccessRequestModel { TenantId = "t", LinuxPrincipal = "alice", EndpointsRequested = "web", ParentPolicyID = "p", GrandparentPolicyID = "g" };
        var longerSudo = new DBAccessRequestModel(request) { HoursRequested = 8, Sudo = true };
        // Requests that differ only in hours and sudo count as equal in both Contains and
        // Distinct, while a different Linux principal does not.
        Assert.Contains(longerSudo, new List<DBAccessRequestModel> { request });
        Assert.Single(new[] { request, longerSudo }.Distinct());
        Assert.Equal(2, new[] { request, new DBAccessRequestModel(request) { LinuxPrincipal = "bob" } }.Distinct().Count());

        foreach (var stripePlan in new[] { true, false })
        {
            // The Stripe flag survives the trip from PlanModel to the local plan and back, for
            // both flag values and with or without the extra true argument.
            var local = new DBLocalPlanModel(new PlanModel { PlanID = "plan", PlanName = "Plan", PlanDescription = "d", StripePlan = stripePlan }, "svc");
            Assert.Equal(stripePlan, local.IsBilledInStripe);
            Assert.Equal(stripePlan, new PlanModel(local).StripePlan);
            Assert.Equal(stripePlan, new PlanModel(local, true).StripePlan);
        }
    }

    [Fact]
    public void NetworkProfileAndOnboardingRules()
    {
        var profile = Profile();
        // Parsing ignores case, and an unrecognized value falls back to WPA3 Enterprise.
        profile.SetSecurityType("wpa2 enterprise");
        Assert.Equal("WPA2 Enterprise", profile.GetSecurityType());
        profile.SetSecurityType("anything");
        Assert.Equal("WPA3 Enterprise", profile.GetSecurityType());
        Assert.False(profile.HasAClassicIPOrIsDiscovering());

        var onboarding = new NetworkingOnboardingModel();
        // The model starts with three MDM entries, none selected, so none lack credentials.
        Assert.Equal(["Microsoft Intune", "Jamf Pro", "Other MDM (static SCEP)"], onboarding.SelectedMDMs.Select(m => m.MDMName));
        Assert.Empty(onboarding.GetMDMsMissingCredentials());
        // A selected MDM is listed as missing until its URL and username are set and its secret is
        // marked saved.
        onboarding.SelectedMDMs[1].MDMSelected = true;
        Assert.Equal(["Jamf Pro"], onboarding.GetMDMsMissingCredentials());
        onboarding.SelectedMDMs[1].MDMProviderURL = "https://jamf.example";
        onboarding.SelectedMDMs[1].MDMUsername = "api";
        onboarding.SelectedMDMs[1].MDMSecretSaved = true;
        Assert.Empty(onboarding.GetMDMsMissingCredentials());

        onboarding.OnPremInfra = true;
        onboarding.ExternalRootCA = true;
        // With OnPremInfra set, this drops the earlier ExternalRootCA answer, so the own root CA
        // is no longer in use.
        onboarding.ClearOwnRootCAAnswerWhenHidden();
        Assert.False(onboarding.IsUsingOwnRootCA());
        // Passing true returns the third constructor argument as the docs URL.
        Assert.Equal("https://radius.example/classic", new NetworkingVendorModel("v", "Vendor", "https://radius.example/classic", "").GetDocsURL(true));
    }

    [Fact]
    public void IdentityOnboardingAppliesChoicesAndDomainEndings()
    {
        var parent = new DBShieldIdentitySubParent();
        var onboarding = new IdentityOnboardingDetails { AvailableSecurityTokenTypes = [SmartCardTypes.YK5, SmartCardTypes.YK5C], KeyMustBeAssignedToUser = true };
        // Applying the details copies the token types in order and turns on certificate-based
        // auth, macOS and the user-assignment requirement.
        parent.ApplyOnboardingDetails(onboarding);
        Assert.Equal([SmartCardTypes.YK5, SmartCardTypes.YK5C], parent.GetAvailableSecurityTokenTypes());
        Assert.True(parent.UsingCertificateBasedAuth && parent.UsingMacOS && parent.KeyMustBeAssignedToUser);

        var settings = new IdentitySettings { PinPolicy = "Once", PUKRecovery = false, MfaAuthorizeUnblock = true, KeyMustBeAssignedToUser = true, AllowUsersToBYOK = true, AvailableSecurityTokenTypes = ["B", "A"] };
        // The JSON round trip gives an independent copy to edit.
        var same = System.Text.Json.JsonSerializer.Deserialize<IdentitySettings>(System.Text.Json.JsonSerializer.Serialize(settings))!;
        // HasSameSettings ignores the MFA unblock and BYOK flags and the order of token types, but
        // not the PIN policy.
        same.MfaAuthorizeUnblock = same.AllowUsersToBYOK = false;
        same.AvailableSecurityTokenTypes = ["A", "B"];
        Assert.True(settings.HasSameSettings(same));
        same.PinPolicy = "Always";
        Assert.False(settings.HasSameSettings(same));
        Assert.True(settings.MfaAuthorizeUnblock);
        // In this state NormalizeSelections clears both MFA unblock and BYOK.
        settings.NormalizeSelections();
        Assert.False(settings.MfaAuthorizeUnblock || settings.AllowUsersToBYOK);
        parent.ApplySettings(settings);
        Assert.Equal("Once", parent.PinPolicy);
        // A null PinRules is rejected with ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => parent.ApplySettings(new IdentitySettings { PinRules = null! }));

        var domain = new DBShieldIdentityDomain { SmartCardEnabled = true, FIDO2KeyEnabled = true, GovID = true, MFAExistingDomain = true };
        parent.UsingMacOS = true;
        parent.UseSamePrivateKeyForSecondary = true;
        // With certificate auth, macOS and a shared private key, the domain gets the 9a
        // authentication slot and the 9d key management slot.
        domain.ApplyCredentialSettings(parent);
        Assert.Equal(("Slot 9a Authentication", "Slot 9d Key Management", true), (domain.KeySlot, domain.SecondaryKeySlot, domain.UseSamePrivateKeyForSecondary));
        parent.UsingCertificateBasedAuth = false;
        // Without certificate auth, the secondary certificate is turned off and both slots are
        // blank.
        domain.ApplyCredentialSettings(parent);
        Assert.Equal((false, "", ""), (domain.SecondaryCertEnabled, domain.KeySlot, domain.SecondaryKeySlot));

        var altAccount = new DBShieldAltAccount { KeySlot = "" };
        // Bootstrapping from a smart-card domain fills an empty key slot with the 9a
        // authentication slot.
        altAccount.ApplyDomainBootstrapping(new DBShieldIdentityDomain { SmartCardEnabled = true, GovID = true });
        Assert.Equal("Slot 9a Authentication", altAccount.KeySlot);
        // A choice stays on only where both the choices and the domain allow it. GovID and FIDO2
        // are off in the domain and smart card is off in the choices, so all three end false and
        // the slot is cleared.
        altAccount.ApplyOnboardingChoices(new IdentityAltAccountDetails { SmartCardEnabled = false, GovID = true, FIDO2KeyEnabled = true }, new DBShieldIdentityDomain { GovID = false, SmartCardEnabled = true, FIDO2KeyEnabled = false });
        Assert.Equal((false, false, false, ""), (altAccount.GovID, altAccount.SmartCardEnabled, altAccount.FIDO2KeyEnabled, altAccount.KeySlot));

        var details = new IdentityDomainDetails { DomainName = "Contoso.com", AllowAllTenantDomains = true, DomainNameEnabled = false };
        var dbDomain = new DBShieldIdentityDomain();
        // Allowing all tenant domains forces the domain name on, even though DomainNameEnabled was
        // false.
        dbDomain.ApplyDomainDetails(details);
        Assert.True(dbDomain.DomainNameEnabled);
        // The primary domain is left out, and the remaining ending is trimmed and lowercased.
        Assert.Equal(["fabrikam.com"], dbDomain.SelectVerifiedDomainEndings(["contoso.com", "Fabrikam.com "], []).Select(d => d.DomainEnding));
        details.DomainNameEnabled = true;
        details.AdditionalDomainEndings = [new(" Fabrikam.COM"), new("fabrikam.com")];
        // The trimmed, lowercase primary comes first, and the two spellings of the additional
        // ending collapse into one.
        Assert.Equal(["contoso.com", "fabrikam.com"], details.GetDomainEndingChoices(" Contoso.com"));
    }

    [Fact]
    public void TenantDefaultDomainReplacesThePrimaryDomain()
    {
        var domain = new DBShieldIdentityDomain { DomainName = "contoso.com", DomainNameEnabled = true };
        // The lowercased tenant default becomes the primary and is removed from the endings. The
        // old primary is still verified, so it joins the endings after the kept extra.
        var endings = domain.ApplyTenantDefaultDomain(new TenantVerifiedDomainNames("Contoso.NET", ["contoso.com", "contoso.net", "fabrikam.com"]), [new("contoso.net"), new("fabrikam.com")]);
        Assert.Equal(("contoso.net", true), (domain.DomainName, domain.DomainNameEnabled));
        Assert.Equal(["fabrikam.com", "contoso.com"], endings.Select(e => e.DomainEnding));

        var unused = new DBShieldIdentityDomain { DomainName = "old.example", DomainNameEnabled = true };
        // An old primary the tenant no longer verifies is dropped, and the domain name ends
        // disabled with no endings left.
        var kept = unused.ApplyTenantDefaultDomain(new TenantVerifiedDomainNames("contoso.net", ["contoso.net"]), []);
        Assert.Equal(("contoso.net", false), (unused.DomainName, unused.DomainNameEnabled));
        Assert.Empty(kept);
        // Endings are matched ignoring case and surrounding spaces, and only verified ones are
        // kept.
        Assert.Equal(["a.com"], DBShieldIdentityDomain.KeepVerifiedDomainEndings(["A.com"], [new(" a.com "), new("b.com")]).Select(e => e.DomainEnding.Trim()));
    }

    [Fact]
    public void IdentityOnboardingStepsRestoreAndCompare()
    {
        var saved = new IdentityOnboardingDetails { AvailableSecurityTokenTypes = [SmartCardTypes.YK5C, SmartCardTypes.YK5], ExistingADCS = true, ExternalRootCA = true,
            IdentityDomains = [new IdentityDomainDetails { DomainName = "contoso.com", GovID = true, AdditionalDomainEndings = [new("b.com"), new("a.com")] }] };
        var edited = new IdentityOnboardingDetails { AvailableSecurityTokenTypes = [SmartCardTypes.YK5] };

        // Restoring step 2 copies the token types and the domain's GovID flag but not its name,
        // which stays empty.
        Assert.False(edited.HasSameStepSettings(2, saved));
        edited.RestoreStepSettings(2, saved);
        Assert.True(edited.HasSameStepSettings(2, saved));
        Assert.Equal(("", true), (edited.IdentityDomains[0].DomainName, edited.IdentityDomains[0].GovID));
        // Token order does not matter to the comparison, and restoring copies the list rather than
        // sharing it.
        edited.AvailableSecurityTokenTypes.Reverse();
        Assert.True(edited.HasSameStepSettings(2, saved));
        Assert.NotSame(saved.AvailableSecurityTokenTypes, edited.AvailableSecurityTokenTypes);

        // Step 3 still differs after the step-2 restore and matches only after its own restore.
        Assert.False(edited.HasSameStepSettings(3, saved));
        edited.RestoreStepSettings(3, saved);
        Assert.True(edited.HasSameStepSettings(3, saved));
        // Step 4 restores the domain name and additional endings, and their order is ignored when
        // comparing.
        edited.RestoreStepSettings(4, saved);
        Assert.True(edited.HasSameStepSettings(4, saved));
        Assert.Equal("contoso.com", edited.IdentityDomains[0].DomainName);
        edited.IdentityDomains[0].AdditionalDomainEndings.Reverse();
        Assert.True(edited.HasSameStepSettings(4, saved));
        // Restoring step 4 from a source with no domains empties the list.
        edited.RestoreStepSettings(4, new IdentityOnboardingDetails { IdentityDomains = [] });
        Assert.Empty(edited.IdentityDomains);

        var home = new IdentityDomainDetails { DomainName = "home.example" };
        // The given domain is added when the list is empty. Later calls return that existing home
        // domain instead of the new argument.
        Assert.Same(home, edited.EnsureHomeDomain(home));
        Assert.Same(home, edited.EnsureHomeDomain(new IdentityDomainDetails()));

        edited.ExistingADCS = false;
        // Without existing ADCS, normalizing clears ExternalRootCA.
        edited.NormalizeInfrastructureSelections();
        Assert.False(edited.ExternalRootCA);
        edited.FollowsNetworkingEnvironment = edited.NetworkingHasEZCARootCA = true;
        // Following the networking environment while it has its own root CA counts as using the
        // networking root CA.
        Assert.True(edited.UsesNetworkingRootCA());
    }
}
