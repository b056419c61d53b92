/*
 * Holds the answers and state of a networking onboarding wizard for one subscription. A model is
 * either created fresh with defaults or rebuilt from a stored DBShieldNetworkSubParent record. The
 * record constructor copies the CA ids, the PEMs and the pending CSR. It then derives two SCEP
 * URLs and an ACME directory URL through SCEPURLService, from the record's URL, tenant, issuing CA
 * id and CA location. Three CA-infrastructure answers depend on each other:
 * ClearOwnRootCAAnswerWhenHidden resets the root-CA answer when its parent answers rule it out,
 * and IsUsingOwnRootCA requires all three to be true. GetMDMsMissingCredentials reports which
 * selected MDMs still lack required credentials.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class NetworkingOnboardingModel : IExternalCAOnboardingModel {

    /// <summary>
    /// Each new instance gets a fresh random GUID here; the record constructor replaces it with the
    /// stored ProfileID, and JSON binding replaces it whenever the key is present.
    /// </summary>
    [JsonPropertyName("ProfileID")]
    public string? ProfileID { get; set; } = Guid.NewGuid().ToString();

    [JsonPropertyName("OnPremInfra")]
    public bool OnPremInfra { get; set; } = true;

    [JsonPropertyName("OnPremWindowsHello")]
    public bool OnPremWindowsHello { get; set; } = true;

    // Populated only when an external root CA is used; holds the parent CA's PEM certificate.
    [JsonPropertyName("ADCSRootPemCertificate")]
    public string ADCSRootPemCertificate { get; set; } = string.Empty;

    // Which step of the setup wizard this org should resume at.
    [JsonPropertyName("NextStepToComplete")]
    public int NextStepToComplete { get; set; } = 2;

    /// <summary>
    /// The record constructor fills neither this list nor RadiusServerLocations, so a rebuilt model
    /// starts with both empty.
    /// </summary>
    [JsonPropertyName("RadiusPolicies")]
    public List<NetworkProfile> RadiusPolicies { get; set; } = new List<NetworkProfile>();

    [JsonPropertyName("ParentCAID")]
    public string ParentCAID { get; set; } = string.Empty;

    [JsonPropertyName("ParentPEM")]
    public string ParentPEM { get; set; } = string.Empty;

    [JsonPropertyName("IssuingCAID")]
    public string IssuingCAID { get; set; } = string.Empty;

    [JsonPropertyName("IssuingPEM")]
    public string IssuingPEM { get; set; } = string.Empty;

    [JsonPropertyName("CSR")]
    public string CSR { get; set; } = string.Empty;

    [JsonPropertyName("SCEPURL")]
    public string SCEPURL { get; set; } = string.Empty;

    [JsonPropertyName("IntuneSCEPURL")]
    public string IntuneSCEPURL { get; set; } = string.Empty;

    [JsonPropertyName("ACMEURL")]
    public string ACMEURL { get; set; } = string.Empty;

    // Relative self-service bootstrap endpoint.
    [JsonPropertyName("SelfServiceDownloadURL")]
    public string SelfServiceDownloadURL { get; set; } = string.Empty;

    [JsonPropertyName("RadiusServerLocations")]
    public List<ShieldRadiusServerDetailsModel> RadiusServerLocations { get; set; } = new List<ShieldRadiusServerDetailsModel>();

    /// <summary>
    /// SelectedMDMs starts as the list from AppConstants.GetShieldMDMList, and the record
    /// constructor sets it again from a new call, so a rebuilt model does not take any MDM
    /// selections from the record.
    /// </summary>
    [JsonPropertyName("SelectedMDMs")]
    public List<MDMShieldModel> SelectedMDMs { get; set; } = AppConstants.GetShieldMDMList();

    [JsonConstructor]
    public NetworkingOnboardingModel() { }
    public NetworkingOnboardingModel(string subscriptionID) {
        SubscriptionID = subscriptionID;
    }

    public NetworkingOnboardingModel(DBShieldNetworkSubParent dbNetworkSubParent) {
        // The null-forgiving operators here and in the URL calls below assume the record has these
        // values. A null is passed on unchanged, into the property or into SCEPURLService.
        SubscriptionID = dbNetworkSubParent.SubscriptionID!;
        ProfileID = dbNetworkSubParent.ProfileID;
        Finalized = dbNetworkSubParent.FinishedSetup;
        IntuneProfilesManagedByShield = dbNetworkSubParent.MdmProfilesManagedByShield;
        OnPremInfra = dbNetworkSubParent.OnPremInfra;
        OnPremWindowsHello = dbNetworkSubParent.OnPremWindowsHello;
        ExternalRootCA = dbNetworkSubParent.ExternalRootCA;
        // ExistingADCS is also taken from the record's ExternalRootCA. A record with an external
        // root therefore reopens with both answers true, and a record without one reopens with
        // both false.
        ExistingADCS = dbNetworkSubParent.ExternalRootCA;
        if (ExternalRootCA) {
            // Saved as the parent CA's PEM at construction time; preserve it so the UI
            // shows the same value the customer originally pasted in (or that EZCA auto-filled).
            ADCSRootPemCertificate = dbNetworkSubParent.ParentPEMCertificate;
        }
        ParentCAID = dbNetworkSubParent.ParentCAID;
        // ParentPEM always receives the parent certificate, while ADCSRootPemCertificate receives
        // it only when ExternalRootCA is true; otherwise it keeps its empty default.
        ParentPEM = dbNetworkSubParent.ParentPEMCertificate;
        IssuingCAID = dbNetworkSubParent.IssuingCAID;
        IssuingPEM = dbNetworkSubParent.IssuingPEMCertificate;
        CSR = dbNetworkSubParent.PendingCSR;
        // All three URLs are built from the same four record values, so they refer to the same
        // issuing CA; they differ only in which SCEPURLService method builds them.
        IntuneSCEPURL = SSHManWeb.Shared.Services.SCEPURLService.GetIntuneURL(
            dbNetworkSubParent.EZCAUrl!,
            dbNetworkSubParent.TenantID!,
            dbNetworkSubParent.IssuingCAID,
            dbNetworkSubParent.CALocation!);
        SCEPURL = SSHManWeb.Shared.Services.SCEPURLService.GetStaticURL(
            dbNetworkSubParent.EZCAUrl!,
            dbNetworkSubParent.TenantID!,
            dbNetworkSubParent.IssuingCAID,
            dbNetworkSubParent.CALocation!);
        ACMEURL = SSHManWeb.Shared.Services.SCEPURLService.GetACMEDirectoryURL(
            dbNetworkSubParent.EZCAUrl!,
            dbNetworkSubParent.TenantID!,
            dbNetworkSubParent.IssuingCAID,
            dbNetworkSubParent.CALocation!);
        SelectedMDMs = AppConstants.GetShieldMDMList();
    }

    [JsonPropertyName("SubscriptionID")]
    public string? SubscriptionID { get; set; }

    [JsonPropertyName("Finalized")]
    public bool Finalized { get; set; }

    [JsonPropertyName("IntuneProfilesManagedByShield")]
    public bool IntuneProfilesManagedByShield { get; set; }

    // Picker-only: true when the operator claims a pre-existing ADCS / PKI infrastructure in
    // their environment. Doesn't directly flip ExternalRootCA on the wire — ExistingADCS is
    // persisted and the sub-question for ExternalRootCA only appears when it's true.
    [JsonPropertyName("ExistingADCS")]
    public bool ExistingADCS { get; set; }

    // Picker-only (when ExistingADCS = true): true when existing ADCS trusts an external/non-EZCA
    // root CA. Persisted as DBShieldNetworkSubParent.ExternalRootCA.
    [JsonPropertyName("ExternalRootCA")]
    public bool ExternalRootCA { get; set; }

    [JsonPropertyName("FollowsIdentityEnvironment")]
    public bool FollowsIdentityEnvironment { get; set; }

    /// <summary>
    /// Call this after changing OnPremInfra or ExistingADCS, so that a stale true cannot survive
    /// once the question is hidden; for example, OnPremInfra true, ExistingADCS false and
    /// ExternalRootCA true leaves ExternalRootCA false.
    /// </summary>
    public void ClearOwnRootCAAnswerWhenHidden() {
        if (!OnPremInfra || !ExistingADCS) {
            ExternalRootCA = false;
        }
    }

    /// <summary>
    /// True only when all three answers are true, so it agrees with ClearOwnRootCAAnswerWhenHidden
    /// even when that method has not been called.
    /// </summary>
    public bool IsUsingOwnRootCA() => OnPremInfra && ExistingADCS && ExternalRootCA;

    /// <summary>
    /// MDM entries the user opted in for which one or more required integration
    /// credential fields are blank.
    /// </summary>
    public List<string> GetMDMsMissingCredentials() {
        // Returns an empty list when SelectedMDMs is null or every entry passes
        // HasRequiredCredentials. Names are added in list order, and an entry that appears twice
        // adds its name twice.
        List<string> missing = new List<string>();
        if (SelectedMDMs == null) {
            return missing;
        }
        foreach (MDMShieldModel mdm in SelectedMDMs) {
            if (!mdm.HasRequiredCredentials()) {
                missing.Add(mdm.MDMName!);
            }
        }
        return missing;
    }
}

public class NetworkingVendorModel {
    [JsonPropertyName("VendorKey")]
    public string VendorKey { get; set; } = string.Empty;

    [JsonPropertyName("VendorName")]
    public string VendorName { get; set; } = string.Empty;

    [JsonPropertyName("ClassicRADIUSDocsURL")]
    public string ClassicRADIUSDocsURL { get; set; } = string.Empty;

    [JsonPropertyName("RadSecDocsURL")]
    public string RadSecDocsURL { get; set; } = string.Empty;

    [JsonConstructor]
    public NetworkingVendorModel() { }
    public NetworkingVendorModel(string vendorKey, string vendorName, string classicRADIUSDocsURL, string radSecDocsURL) {
        VendorKey = vendorKey;
        VendorName = vendorName;
        ClassicRADIUSDocsURL = classicRADIUSDocsURL;
        RadSecDocsURL = radSecDocsURL;
    }
    /// <summary>
    /// Copies all four strings, so later edits to the copy's properties leave the source instance
    /// unchanged.
    /// </summary>
    public NetworkingVendorModel(NetworkingVendorModel vendorToCopy) {
        VendorKey = vendorToCopy.VendorKey;
        VendorName = vendorToCopy.VendorName;
        ClassicRADIUSDocsURL = vendorToCopy.ClassicRADIUSDocsURL;
        RadSecDocsURL = vendorToCopy.RadSecDocsURL;
    }

    /// <summary>
    /// Prefers the URL for the requested mode and falls back to the other when it is blank; for
    /// example, usesRadSec true with an empty RadSecDocsURL returns ClassicRADIUSDocsURL. When both
    /// are blank the fallback is returned anyway, so the result can be empty or whitespace.
    /// </summary>
    public string GetDocsURL(bool usesRadSec) {
        string url = usesRadSec ? RadSecDocsURL : ClassicRADIUSDocsURL;
        if (!string.IsNullOrWhiteSpace(url)) {
            return url;
        }

        return usesRadSec ? ClassicRADIUSDocsURL : RadSecDocsURL;
    }
}
