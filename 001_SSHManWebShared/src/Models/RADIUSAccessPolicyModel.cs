/*
 * Holds one RADIUS access policy as JSON data, with constructors that build it from a stored
 * record, from a network profile, or from a chained parent policy plus one TEAP stage. Enabling
 * TEAP chaining moves the policy's own certificate and group settings into its machine or user
 * stage, and disabling moves them back while remembering the removed chaining for a later
 * re-enable. Static helpers keep RulePriority values ordered by appending, inserting with shifts,
 * handling drag moves and fixing the order of automatic policies. EnsureCyretroConnectPolicy
 * rebuilds the profile's policies of that kind so that one is added back for each entry in
 * CyretroConnectProfiles.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RADIUSAccessPolicyModel : IAccessPolicyCertificateSettings, IJsonOnDeserialized
{
    /// <summary>
    /// Chaining removed by DisableTeapChaining, stored with the IsUser value it had then.
    /// EnableTeapChaining reuses it only when IsUser still matches, and clears it in every case.
    /// </summary>
    private RemovedTeapChaining? _removedTeapChaining;
    /// <summary>
    /// Set in OnDeserialized when the JSON carried TeapChaining. IsCertificateTypeLockedUntilSaved
    /// reads it together with _removedTeapChaining.
    /// </summary>
    private bool _wasReceivedWithTeapChaining;

    [JsonPropertyName("PolicyName")]
    public string PolicyName { get; set; } = string.Empty;

    [JsonPropertyName("PolicyID")]
    public string PolicyID { get; set; } = Guid.NewGuid().ToString();

    [JsonPropertyName("AccessPolicyID")]
    public string AccessPolicyID { get; set; } = Guid.NewGuid().ToString();

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;

    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("VLANName")]
    public string VLANName { get; set; } = string.Empty;

    [JsonPropertyName("VLANCertificateAttribute")]
    public string VLANCertificateAttribute { get; set; } = string.Empty;

    [JsonPropertyName("VLANCertificateAttributePrefix")]
    public string VLANCertificateAttributePrefix { get; set; } = string.Empty;

    [JsonPropertyName("CheckOCSP")]
    public bool CheckOCSP { get; set; }

    [JsonPropertyName("AuthorizationCertificateAttribute")]
    public string AuthorizationCertificateAttribute { get; set; } = string.Empty;

    [JsonPropertyName("AuthorizationCertificateAttributePrefix")]
    public string AuthorizationCertificateAttributePrefix { get; set; } = string.Empty;


    [JsonPropertyName("AuthorizationCertificateObjectType")]
    public string AuthorizationCertificateObjectType { get; set; } = string.Empty;

    [JsonPropertyName("IDP")]
    public string IDP { get; set; } = string.Empty;

    [JsonPropertyName("GroupIDs")]
    public List<string> GroupIDs { get; set; } = [];

    [JsonPropertyName("RequiredEKUs")]
    public string RequiredEKUs { get; set; } = string.Empty;

    [JsonPropertyName("IsUser")]
    public bool IsUser { get; set; }

    [JsonPropertyName("MatchAADAttribute")]
    public bool MatchAADAttribute { get; set; }

    [JsonPropertyName("AllowPasswords")]
    public bool AllowPasswords { get; set; }

    [JsonPropertyName("UserFederation")]
    public bool UserFederation { get; set; }

    [JsonPropertyName("PAP")]
    public bool PAP { get; set; }

    [JsonPropertyName("EAPTTLS")]
    public bool EAPTTLS { get; set; }

    [JsonPropertyName("CheckGroupMembership")]
    public bool CheckGroupMembership { get; set; }

    [JsonPropertyName("CheckDeviceHealth")]
    public bool CheckDeviceHealth { get; set; }

    [JsonPropertyName("RulePriority")]
    public int RulePriority { get; set; }

    [JsonPropertyName("FilterId")]
    public string FilterId { get; set; } = string.Empty;

    [JsonPropertyName("EnableMACAuthenticationBypass")]
    public bool EnableMacAuthenticationBypass { get; set; }

    [JsonPropertyName("MABAddresses")]
    public List<MacAddressProfile> MABAddresses { get; set; } = [];

    /// <summary>
    /// Has no initializer, so it stays null after the parameterless and profile-based constructors.
    /// The copying constructors use CopyAllOrNull.
    /// </summary>
    [JsonPropertyName("MatchAttributes")]
    public List<MatchRadiusAttribute> MatchAttributes { get; set; }

    [JsonPropertyName("OtherAttributes")]
    public List<OtherRadiusAttribute> OtherAttributes { get; set; }

    /// <summary>
    /// Omitted from the JSON when null, so an unchained policy has no TeapChaining property.
    /// </summary>
    [JsonPropertyName("TeapChaining")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public TeapChainingModel? TeapChaining { get; set; }

    /// <summary>
    /// Written only when true. It marks a policy whose stored record is chained but whose chaining
    /// data was not supplied, so IsTeapChainedPolicy still reports it as chained.
    /// </summary>
    [JsonPropertyName("IsTeapChainingWithheld")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool IsTeapChainingWithheld { get; set; }

    public RADIUSAccessPolicyModel() { }

    public RADIUSAccessPolicyModel(int rulePriority, string policyID, string subscriptionID, string policyName)
    {
        RulePriority = rulePriority;
        PolicyID = policyID;
        SubscriptionID = subscriptionID;
        PolicyName = policyName;
    }

    /// <summary>
    /// Copies only the identity fields from the profile. All other settings keep their defaults.
    /// </summary>
    public RADIUSAccessPolicyModel(NetworkProfile profile, int rulePriority)
    {
        RulePriority = rulePriority;
        PolicyID = profile.PolicyID;
        SubscriptionID = profile.SubscriptionID;
        PolicyName = profile.PolicyName;
    }

    /// <summary>
    /// Copies a stored record field by field. GroupIDs and MABAddresses take the supplied lists by
    /// reference, and TeapChaining is set only when the record says it is chained.
    /// </summary>
    public RADIUSAccessPolicyModel(DBAccessPolicyModel existing, List<string> groupIDs, List<MacAddressProfile>? mabAddresses = null, TeapChainingModel? teapChaining = null)
    {
        PolicyName = existing.PolicyName;
        PolicyID = existing.PolicyID;
        AccessPolicyID = existing.AccessPolicyID;
        SubscriptionID = existing.SubscriptionID;
        TenantID = existing.TenantID;
        VLANName = existing.VLANName;
        VLANCertificateAttribute = existing.VLANCertificateAttribute;
        VLANCertificateAttributePrefix = existing.VLANCertificateAttributePrefix;
        CheckOCSP = existing.CheckOCSP;
        AuthorizationCertificateAttribute = existing.AuthorizationCertificateAttribute;
        AuthorizationCertificateAttributePrefix = existing.AuthorizationCertificateAttributePrefix;
        AuthorizationCertificateObjectType = existing.AuthorizationCertificateObjectType;
        IsUser = existing.IsUser;
        MatchAADAttribute = existing.MatchAADAttribute;
        AllowPasswords = existing.AllowPasswords;
        UserFederation = existing.UserFederation;
        PAP = existing.PAP;
        EAPTTLS = existing.EAPTTLS;
        IDP = existing.IDP;
        CheckGroupMembership = existing.CheckGroupMembership;
        GroupIDs = groupIDs;
        // Appends the record's single GroupID to the caller's list, which is also GroupIDs, unless
        // an entry already equals it case-insensitively after trailing whitespace is trimmed. For
        // example, with groupIDs ["abc "] and GroupID "ABC", nothing is added.
        if (!string.IsNullOrWhiteSpace(existing.GroupID)
            && !groupIDs.Any(groupID => string.Equals(groupID.TrimEnd(), existing.GroupID.TrimEnd(), StringComparison.OrdinalIgnoreCase)))
        {
            groupIDs.Add(existing.GroupID);
        }
        RequiredEKUs = existing.RequiredEKUs;
        CheckDeviceHealth = existing.CheckDeviceHealth;
        RulePriority = existing.RulePriority;
        FilterId = existing.FilterId;
        EnableMacAuthenticationBypass = existing.EnableMacAuthenticationBypass;
        MatchAttributes = MatchRadiusAttribute.CopyAllOrNull(existing.MatchAttributes);
        OtherAttributes = OtherRadiusAttribute.CopyAllOrNull(existing.OtherAttributes);
        // A null argument leaves MABAddresses as its empty default list.
        if (mabAddresses is not null)
        {
            MABAddresses = mabAddresses;
        }
        // For a chained record, TeapChaining becomes a copy of the argument, or null. When no
        // chaining is passed, IsTeapChainingWithheld is set to true so the policy still counts as
        // chained.
        if (existing.IsTeapChained)
        {
            TeapChaining = TeapChainingModel.CopyOrNull(teapChaining);
            IsTeapChainingWithheld = teapChaining is null;
        }
    }

    /// <summary>
    /// Builds a per-stage policy from a chained parent. Identity, priority, filter and attribute
    /// lists come from the parent. Certificate, group, device-health, OCSP, EKU and VLAN settings
    /// come from the stage. Password, federation and MAB settings stay at their defaults.
    /// </summary>
    public RADIUSAccessPolicyModel(RADIUSAccessPolicyModel parent, TeapStageModel stage, bool isUser)
    {
        ArgumentNullException.ThrowIfNull(parent);
        ArgumentNullException.ThrowIfNull(stage);

        PolicyName = parent.PolicyName;
        PolicyID = parent.PolicyID;
        AccessPolicyID = parent.AccessPolicyID;
        SubscriptionID = parent.SubscriptionID;
        TenantID = parent.TenantID;
        RulePriority = parent.RulePriority;
        MatchAADAttribute = parent.MatchAADAttribute;
        FilterId = parent.FilterId;
        MatchAttributes = MatchRadiusAttribute.CopyAllOrNull(parent.MatchAttributes);
        OtherAttributes = OtherRadiusAttribute.CopyAllOrNull(parent.OtherAttributes);
        TeapChaining = TeapChainingModel.CopyOrNull(parent.TeapChaining);
        IsTeapChainingWithheld = parent.IsTeapChainingWithheld;
        IsUser = isUser;
        AuthorizationCertificateAttribute = stage.AuthorizationCertificateAttribute;
        AuthorizationCertificateAttributePrefix = stage.AuthorizationCertificateAttributePrefix;
        AuthorizationCertificateObjectType = stage.AuthorizationCertificateObjectType;
        CheckGroupMembership = stage.CheckGroupMembership;
        // A null stage list becomes empty. ToList makes a new list, so editing this policy's
        // groups leaves the stage's list unchanged.
        GroupIDs = (stage.GroupIDs ?? []).ToList();
        CheckDeviceHealth = stage.CheckDeviceHealth;
        CheckOCSP = stage.CheckOCSP;
        RequiredEKUs = stage.RequiredEKUs;
        VLANName = stage.VLANName;
        VLANCertificateAttribute = stage.VLANCertificateAttribute;
        VLANCertificateAttributePrefix = stage.VLANCertificateAttributePrefix;
        MABAddresses = [];
    }

    public RADIUSAccessPolicyModel(NetworkProfile profile,
                                   int rulePriority,
                                   List<string> groupIDs,
                                   string policyName,
                                   bool matchAADAttribute,
                                   bool isUser,
                                   string vlanName)
    {
        RulePriority = rulePriority;
        PolicyID = profile.PolicyID;
        SubscriptionID = profile.SubscriptionID;
        // With no group IDs, CheckGroupMembership stays false and GroupIDs keeps its own empty
        // list. Otherwise the caller's list is shared.
        if (groupIDs.Count > 0)
        {
            CheckGroupMembership = true;
            GroupIDs = groupIDs;
        }
        PolicyName = policyName;
        MatchAADAttribute = matchAADAttribute;
        IsUser = isUser;
        // A blank vlanName leaves VLANName as an empty string.
        if (!string.IsNullOrWhiteSpace(vlanName))
        {
            VLANName = vlanName;
        }
    }

    /// <summary>
    /// Counts as chained when chaining data is present or was withheld.
    /// </summary>
    public bool IsTeapChainedPolicy() => TeapChaining is not null || IsTeapChainingWithheld;

    /// <summary>
    /// Passwords allowed without federation means a local user. IsIdpAuthorized below covers the
    /// federated case.
    /// </summary>
    public bool IsLocalUserAuthorized() => AllowPasswords && !UserFederation;

    public bool IsIdpAuthorized() => AllowPasswords && UserFederation;

    /// <summary>
    /// Sets IsUser to false before applying the device defaults. The prefix and other certificate
    /// settings are left untouched.
    /// </summary>
    public static void ModifyDevicePolicy(RADIUSAccessPolicyModel accessPolicy)
    {
        accessPolicy.IsUser = false;
        ApplyDeviceCertificateDefaults(accessPolicy);
    }

    public static void ModifyUserPolicy(RADIUSAccessPolicyModel accessPolicy)
    {
        accessPolicy.IsUser = true;
        ApplyUserCertificateDefaults(accessPolicy);
    }

    /// <summary>
    /// Overwrites only the attribute and the object type. Each IAccessPolicyCertificateSettings
    /// target is accepted, including TEAP stages.
    /// </summary>
    public static void ApplyDeviceCertificateDefaults(IAccessPolicyCertificateSettings settings)
    {
        ArgumentNullException.ThrowIfNull(settings);
        settings.AuthorizationCertificateAttribute = "Subject Alternate Name (DNS)";
        settings.AuthorizationCertificateObjectType = "Intune Device ID";
    }

    /// <summary>
    /// The user defaults clear the object type, while the device defaults set one.
    /// </summary>
    public static void ApplyUserCertificateDefaults(IAccessPolicyCertificateSettings settings)
    {
        ArgumentNullException.ThrowIfNull(settings);
        settings.AuthorizationCertificateAttribute = "Subject Alternate Name (UPN)";
        settings.AuthorizationCertificateObjectType = string.Empty;
    }

    /// <summary>
    /// Does nothing when already chained. It starts from a fresh default chaining, or from the
    /// remembered one if it was removed while IsUser had the same value. The policy's current
    /// settings are then copied into its own stage, so they win over the values remembered in that
    /// stage.
    /// </summary>
    public void EnableTeapChaining()
    {
        if (TeapChaining is not null) return;
        TeapChainingModel teapChaining = CreateDefaultTeapChaining();
        if (_removedTeapChaining is not null && _removedTeapChaining.WasUserPolicy == IsUser)
        {
            teapChaining = _removedTeapChaining.TeapChaining;
        }
        _removedTeapChaining = null;

        var ownStage = GetOwnTeapStage(teapChaining);
        // For a user policy, isDeviceCertificate is false, so the stage keeps its own object type
        // and device-health setting.
        CopyCertificateSettings(this, ownStage, !IsUser);
        // A blank attribute after copying is replaced by the stage defaults for the policy's kind.
        // For example, a user policy with an empty attribute gives UserStage the UPN defaults.
        if (string.IsNullOrWhiteSpace(ownStage.AuthorizationCertificateAttribute))
        {
            ApplyOwnStageDefaults(ownStage);
        }
        ownStage.GroupIDs = NormalizeGroupIDs(ownStage.GroupIDs);
        // The policy-level group check is set on with an empty list. GetGroupCheckForAssignment
        // reads the stage instead while TeapChaining is set.
        CheckGroupMembership = true;
        GroupIDs = [];
        TeapChaining = teapChaining;
    }

    /// <summary>
    /// Copies the own stage's settings back onto the policy. The whole chaining, including the
    /// other stage, survives only in _removedTeapChaining until EnableTeapChaining runs or the
    /// object is discarded.
    /// </summary>
    public void DisableTeapChaining()
    {
        if (TeapChaining is null) return;
        CopyCertificateSettings(GetOwnTeapStage(TeapChaining), this, !IsUser);
        _removedTeapChaining = new RemovedTeapChaining(TeapChaining, IsUser);
        TeapChaining = null;
    }

    /// <summary>
    /// The machine stage gets the device defaults and the user stage the user defaults.
    /// AllowDeviceOnlyAccess is true only for a device policy.
    /// </summary>
    private TeapChainingModel CreateDefaultTeapChaining()
    {
        var teapChaining = new TeapChainingModel();
        ApplyDeviceCertificateDefaults(teapChaining.MachineStage);
        ApplyUserCertificateDefaults(teapChaining.UserStage);
        teapChaining.AllowDeviceOnlyAccess = !IsUser;
        return teapChaining;
    }

    /// <summary>
    /// IsUser picks which stage mirrors this policy's own settings. Changing IsUser while chained
    /// switches stages.
    /// </summary>
    private TeapStageModel GetOwnTeapStage(TeapChainingModel teapChaining) =>
        IsUser ? teapChaining.UserStage : teapChaining.MachineStage;

    private void ApplyOwnStageDefaults(TeapStageModel ownStage)
    {
        if (IsUser)
        {
            ApplyUserCertificateDefaults(ownStage);
        }
        else
        {
            ApplyDeviceCertificateDefaults(ownStage);
        }
    }

    /// <summary>
    /// GroupIDs is copied into a new list so source and target never share one. The object type and
    /// device health are copied only for device certificates.
    /// </summary>
    private static void CopyCertificateSettings(IAccessPolicyCertificateSettings source, IAccessPolicyCertificateSettings target, bool isDeviceCertificate)
    {
        target.AuthorizationCertificateAttribute = source.AuthorizationCertificateAttribute;
        target.AuthorizationCertificateAttributePrefix = source.AuthorizationCertificateAttributePrefix;
        if (isDeviceCertificate)
        {
            target.AuthorizationCertificateObjectType = source.AuthorizationCertificateObjectType;
            target.CheckDeviceHealth = source.CheckDeviceHealth;
        }
        target.CheckGroupMembership = source.CheckGroupMembership;
        target.GroupIDs = [.. source.GroupIDs];
        target.CheckOCSP = source.CheckOCSP;
        target.RequiredEKUs = source.RequiredEKUs;
        target.VLANName = source.VLANName;
        target.VLANCertificateAttribute = source.VLANCertificateAttribute;
        target.VLANCertificateAttributePrefix = source.VLANCertificateAttributePrefix;
    }

    /// <summary>
    /// Trims each entry and rewrites any parseable GUID in the lowercase hyphenated form, so braced
    /// or uppercase forms of the same GUID collapse. Empty entries and case-insensitive duplicates
    /// are dropped, and the first spelling is kept. For example, ["  Sales ", "sales", ""] gives
    /// ["Sales"].
    /// </summary>
    private static List<string> NormalizeGroupIDs(List<string> groupIDs)
    {
        var normalizedGroupIDs = new List<string>();
        foreach (var groupID in groupIDs)
        {
            var normalizedGroupID = groupID.Trim();
            if (Guid.TryParse(normalizedGroupID, out var guid))
            {
                normalizedGroupID = guid.ToString();
            }
            var alreadyAdded = normalizedGroupIDs.Contains(normalizedGroupID, StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(normalizedGroupID) && !alreadyAdded)
            {
                normalizedGroupIDs.Add(normalizedGroupID);
            }
        }
        return normalizedGroupIDs;
    }

    /// <summary>
    /// System.Text.Json calls this after populating the properties, so TeapChaining already
    /// reflects the incoming JSON.
    /// </summary>
    void IJsonOnDeserialized.OnDeserialized()
    {
        _wasReceivedWithTeapChaining = TeapChaining is not null;
    }

    /// <summary>
    /// True only when the policy arrived chained and chaining has been disabled since then.
    /// Re-enabling clears _removedTeapChaining, which makes this false again.
    /// </summary>
    public bool IsCertificateTypeLockedUntilSaved()
    {
        return _wasReceivedWithTeapChaining && _removedTeapChaining is not null;
    }

    /// <summary>
    /// Returns the own TEAP stage while chaining data is present, and otherwise the policy itself.
    /// For a withheld chaining, it returns the policy.
    /// </summary>
    public IAccessPolicyCertificateSettings GetGroupCheckForAssignment()
    {
        return TeapChaining is not null ? GetOwnTeapStage(TeapChaining) : this;
    }

    /// <summary>
    /// A null list gives an empty result. Only policies named in WizardAssignmentAccessPolicyNames
    /// contribute, and duplicates are removed case-insensitively, keeping the first spelling.
    /// </summary>
    public static List<string> GetWizardAccessPolicyObjectIDs(List<RADIUSAccessPolicyModel> accessPolicies)
    {
        if (accessPolicies is null) return [];
        return accessPolicies
            .Where(accessPolicy => AppConstants.WizardAssignmentAccessPolicyNames.Contains(accessPolicy.PolicyName))
            .SelectMany(wizardAccessPolicy => wizardAccessPolicy.GetGroupCheckForAssignment().GroupIDs)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    public static List<string> GetAssignedObjectIDs(NetworkProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);
        // Assignment to all licensed users yields an empty list rather than every user's ID.
        if (profile.AssignToAllLicensedUsers) return [];
        return GetObjectIDsThatScopeAccess(profile.AssignedUsers);
    }

    private sealed record RemovedTeapChaining(TeapChainingModel TeapChaining, bool WasUserPolicy);

    /// <summary>
    /// Keeps objects with a non-blank ObjectId whose ObjectType is exactly "Group" or "User", or is
    /// blank. The type test is case-sensitive, and the ID de-duplication is not.
    /// </summary>
    private static List<string> GetObjectIDsThatScopeAccess(List<AADObjectModel> assignedObjects)
    {
        return assignedObjects
            .Where(assignedObject => !string.IsNullOrWhiteSpace(assignedObject.ObjectId)
                && (assignedObject.ObjectType == "Group"
                    || assignedObject.ObjectType == "User"
                    || string.IsNullOrWhiteSpace(assignedObject.ObjectType)))
            .Select(assignedObject => assignedObject.ObjectId)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// MaxBy returns null for an empty list, which gives 0. With priorities 3 and 7, the result is
    /// 8.
    /// </summary>
    public static int NextRulePriority(List<RADIUSAccessPolicyModel> accessPolicies)
    {
        var maxValue = accessPolicies.MaxBy(policy => policy.RulePriority);
        return maxValue is null ? 0 : maxValue.RulePriority + 1;
    }

    /// <summary>
    /// Works on a priority-sorted copy and finds both policies by reference. Dragging upward
    /// inserts at the target's priority and pushes the others down. Dragging downward first tries
    /// to take the target's priority by shifting the passed policies up, and otherwise inserts just
    /// after the target.
    /// </summary>
    public static bool TryMoveToPlaceOf(List<RADIUSAccessPolicyModel> accessPolicies,
                                        RADIUSAccessPolicyModel draggedPolicy,
                                        RADIUSAccessPolicyModel targetPolicy)
    {
        ArgumentNullException.ThrowIfNull(accessPolicies);
        ArgumentNullException.ThrowIfNull(draggedPolicy);
        ArgumentNullException.ThrowIfNull(targetPolicy);

        var orderedPolicies = accessPolicies.OrderBy(policy => policy.RulePriority).ToList();
        var draggedIndex = orderedPolicies.FindIndex(policy => policy == draggedPolicy);
        var targetIndex = orderedPolicies.FindIndex(policy => policy == targetPolicy);
        if (draggedIndex < 0 || targetIndex < 0)
        {
            throw new ArgumentException("The dragged and target policies must both be in the list", nameof(accessPolicies));
        }

        // Dropping a policy onto itself changes nothing and counts as success.
        if (draggedIndex == targetIndex) return true;
        if (draggedIndex > targetIndex)
        {
            return TryInsertAtRulePriority(accessPolicies, draggedPolicy, targetPolicy.RulePriority);
        }
        // The passed policies are those after the dragged one, up to and including the target. For
        // A(0), B(1), C(2), dragging A onto C passes B and C and ends with B=0, C=1, A=2.
        var passedPolicies = orderedPolicies.GetRange(draggedIndex + 1, targetIndex - draggedIndex);
        if (TryInsertMovingPassedPoliciesUp(accessPolicies, draggedPolicy, passedPolicies, targetPolicy.RulePriority))
        {
            return true;
        }
        // This fallback runs when a policy that was not passed occupies the chain below the
        // target, or when the shift would go below 0. It fails only when target+1 would overflow
        // or cannot be inserted.
        return targetPolicy.RulePriority != int.MaxValue
            && TryInsertAtRulePriority(accessPolicies, draggedPolicy, targetPolicy.RulePriority + 1);
    }

    private static bool TryInsertMovingPassedPoliciesUp(List<RADIUSAccessPolicyModel> accessPolicies,
                                                        RADIUSAccessPolicyModel accessPolicy,
                                                        List<RADIUSAccessPolicyModel> passedPolicies,
                                                        int rulePriority)
    {
        // Conflicts are the other policies at or below rulePriority, highest first, so the loop
        // walks down through consecutive occupied priorities.
        var conflictedPolicies = accessPolicies
            .Where(policy => policy != accessPolicy && policy.RulePriority <= rulePriority)
            .OrderBy(policy => policy.RulePriority)
            .Reverse()
            .ToList();
        var movedPolicies = new List<RADIUSAccessPolicyModel>();
        var nextPriority = rulePriority;
        foreach (var policy in conflictedPolicies)
        {
            // A gap ends the chain, and nothing below it needs to move.
            if (policy.RulePriority < nextPriority) break;
            // Fails before changing anything if the chain contains a policy that was not passed,
            // or if a shift would need a priority below 0.
            if (!passedPolicies.Exists(passedPolicy => passedPolicy == policy) || nextPriority == 0) return false;
            nextPriority--;
            movedPolicies.Add(policy);
        }

        accessPolicy.RulePriority = rulePriority;
        var movedPriority = rulePriority;
        foreach (var policy in movedPolicies)
        {
            movedPriority--;
            policy.RulePriority = movedPriority;
        }
        return true;
    }

    /// <summary>
    /// Shifts only the run of consecutive occupied priorities starting at rulePriority, each up by
    /// one. For X=2, Y=3 and Z=5, inserting P at 2 gives P=2, X=3 and Y=4, while Z stays at 5.
    /// </summary>
    public static bool TryInsertAtRulePriority(List<RADIUSAccessPolicyModel> accessPolicies,
                                               RADIUSAccessPolicyModel accessPolicy,
                                               int rulePriority)
    {
        ArgumentNullException.ThrowIfNull(accessPolicies);
        ArgumentNullException.ThrowIfNull(accessPolicy);
        ArgumentOutOfRangeException.ThrowIfNegative(rulePriority);

        var conflictedPolicies = accessPolicies
            .Where(policy => policy != accessPolicy && policy.RulePriority >= rulePriority)
            .OrderBy(policy => policy.RulePriority)
            .ToList();
        var movedPolicies = new List<RADIUSAccessPolicyModel>();
        var nextPriority = rulePriority;
        foreach (var policy in conflictedPolicies)
        {
            // Equal priorities do not break the run, so two policies both at 2 become 3 and 4.
            if (policy.RulePriority > nextPriority) break;
            // Returns false before any assignment when the run would pass int.MaxValue, which
            // leaves every priority unchanged.
            if (nextPriority == int.MaxValue) return false;
            nextPriority++;
            movedPolicies.Add(policy);
        }

        accessPolicy.RulePriority = rulePriority;
        var movedPriority = rulePriority;
        foreach (var policy in movedPolicies)
        {
            movedPriority++;
            policy.RulePriority = movedPriority;
        }
        return true;
    }

    /// <summary>
    /// A null profile, or one with no CyretroConnectProfiles after syncing, returns false. In the
    /// second case, every policy whose name matches is removed. Otherwise existing policies of this
    /// kind are taken out, paired with profiles and re-added in profile order. Only a newly built
    /// policy makes the result true.
    /// </summary>
    public static bool EnsureCyretroConnectPolicy(NetworkProfile profile)
    {
        if (profile is null) return false;
        profile.SyncDefaultCyretroConnectProfile();
        if (profile.CyretroConnectProfiles.Count == 0)
        {
            profile.AccessPolicies.RemoveAll(policy => AppConstants.IsCyretroConnectAccessPolicyName(policy.PolicyName));
            return false;
        }

        // ProfileIDs are compared case-insensitively, both here and in the pairing below.
        var cyretroConnectProfileIDs = new HashSet<string>(profile.CyretroConnectProfiles.Select(cyretroConnectProfile => cyretroConnectProfile.ProfileID), StringComparer.OrdinalIgnoreCase);
        var cyretroConnectPolicies = profile.AccessPolicies.Where(profile.IsCyretroConnectAccessPolicy).ToList();
        profile.AccessPolicies.RemoveAll(profile.IsCyretroConnectAccessPolicy);
        // Policies whose AccessPolicyID matches no profile are queued in list order, to be reused
        // by profiles without a direct match.
        var unmatchedCyretroConnectPolicies = new Queue<RADIUSAccessPolicyModel>(cyretroConnectPolicies.Where(policy => !cyretroConnectProfileIDs.Contains(policy.AccessPolicyID)));
        var matchedCyretroConnectPolicies = new List<RADIUSAccessPolicyModel?>();
        foreach (var cyretroConnectProfile in profile.CyretroConnectProfiles)
        {
            var existingCyretroConnectPolicy = cyretroConnectPolicies.Find(policy => string.Equals(policy.AccessPolicyID, cyretroConnectProfile.ProfileID, StringComparison.OrdinalIgnoreCase));
            // A profile with no match by ID takes the next queued policy, or null when the queue
            // is empty, which means a new policy is built.
            existingCyretroConnectPolicy ??= unmatchedCyretroConnectPolicies.Count == 0 ? null : unmatchedCyretroConnectPolicies.Dequeue();
            matchedCyretroConnectPolicies.Add(existingCyretroConnectPolicy);
        }

        // New policies go after the highest priority among the kept and reused policies. If the
        // other policies top out at 4 and a reused one is at 6, new ones get 7, 8 and so on.
        var nextRulePriority = NextRulePriority([.. profile.AccessPolicies, .. matchedCyretroConnectPolicies.OfType<RADIUSAccessPolicyModel>()]);
        var changed = false;
        for (var index = 0; index < profile.CyretroConnectProfiles.Count; index++)
        {
            var existingCyretroConnectPolicy = matchedCyretroConnectPolicies[index];
            if (existingCyretroConnectPolicy is null)
            {
                profile.AccessPolicies.Add(BuildCyretroConnectPolicy(profile, profile.CyretroConnectProfiles[index], nextRulePriority));
                nextRulePriority++;
                changed = true;
            }
            else
            {
                ApplyCyretroConnectProfile(existingCyretroConnectPolicy, profile, profile.CyretroConnectProfiles[index]);
                profile.AccessPolicies.Add(existingCyretroConnectPolicy);
            }
        }
        return changed;
    }

    /// <summary>
    /// Rebinds a reused policy to the profile, overwriting its ID, name, policy and subscription
    /// IDs, and group scope. Other settings such as certificate fields are kept.
    /// </summary>
    private static void ApplyCyretroConnectProfile(RADIUSAccessPolicyModel accessPolicy, NetworkProfile profile, CyretroConnectProfileModel cyretroConnectProfile)
    {
        accessPolicy.AccessPolicyID = cyretroConnectProfile.ProfileID;
        accessPolicy.PolicyName = AppConstants.BuildCyretroConnectAccessPolicyName(cyretroConnectProfile.ProfileName);
        accessPolicy.PolicyID = profile.PolicyID;
        accessPolicy.SubscriptionID = profile.SubscriptionID;
        // As for a new policy, a profile assigned to all licensed users gets no group IDs.
        var groupIDs = cyretroConnectProfile.AssignToAllLicensedUsers ? [] : GetObjectIDsThatScopeAccess(cyretroConnectProfile.AssignedObjects);
        accessPolicy.GroupIDs = groupIDs;
        accessPolicy.CheckGroupMembership = groupIDs.Count > 0;
        // A blank SpecificVLAN keeps the policy's previous VLANName.
        if (!string.IsNullOrWhiteSpace(cyretroConnectProfile.SpecificVLAN))
        {
            accessPolicy.VLANName = cyretroConnectProfile.SpecificVLAN;
        }
    }

    /// <summary>
    /// Builds through the group-aware constructor as a user policy with MatchAADAttribute on.
    /// CheckGroupMembership is therefore true only when there are group IDs.
    /// </summary>
    private static RADIUSAccessPolicyModel BuildCyretroConnectPolicy(NetworkProfile profile, CyretroConnectProfileModel cyretroConnectProfile, int rulePriority)
    {
        var groupIDs = cyretroConnectProfile.AssignToAllLicensedUsers ? [] : GetObjectIDsThatScopeAccess(cyretroConnectProfile.AssignedObjects);
        var vlanName = cyretroConnectProfile.SpecificVLAN;
        var accessPolicy = new RADIUSAccessPolicyModel(profile, rulePriority, groupIDs, AppConstants.BuildCyretroConnectAccessPolicyName(cyretroConnectProfile.ProfileName), true, true, vlanName)
        {
            AccessPolicyID = cyretroConnectProfile.ProfileID
        };
        // Replaces the constructor's empty certificate fields with the user certificate defaults.
        ModifyUserPolicy(accessPolicy);
        return accessPolicy;
    }

    /// <summary>
    /// Reorders only the automatic policies among themselves. Their existing priorities are sorted
    /// and handed out again in the order of AutomaticAccessPolicyOrder, so all other policies keep
    /// their priorities. For A=5 and B=2 with the order [A, B], the result is A=2 and B=5.
    /// </summary>
    public static void EnforceAutomaticPolicyOrder(List<RADIUSAccessPolicyModel> accessPolicies)
    {
        if (accessPolicies is null) return;
        var orderedPolicies = new List<RADIUSAccessPolicyModel>();
        foreach (var policyName in AppConstants.AutomaticAccessPolicyOrder)
        {
            // This entry stands for every policy that IsCyretroConnectAccessPolicyName matches,
            // taken in list order, and not for one policy with that exact name.
            if (policyName == "Cyretro Connect User Access Policy")
            {
                orderedPolicies.AddRange(accessPolicies.Where(policy => AppConstants.IsCyretroConnectAccessPolicyName(policy.PolicyName)));
                continue;
            }

            // For other names, only the first exact, case-sensitive match is placed.
            var matchingPolicy = accessPolicies.Find(policy => policy.PolicyName == policyName);
            if (matchingPolicy is not null) orderedPolicies.Add(matchingPolicy);
        }
        // With fewer than two matching policies there is nothing to reorder.
        if (orderedPolicies.Count < 2) return;

        var rulePriorities = orderedPolicies
            .Select(policy => policy.RulePriority)
            .OrderBy(priority => priority)
            .ToList();
        for (var index = 0; index < orderedPolicies.Count; index++)
        {
            orderedPolicies[index].RulePriority = rulePriorities[index];
        }
    }
}
