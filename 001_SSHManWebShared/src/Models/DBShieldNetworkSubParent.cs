using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;


/// <summary>
/// Represents the networking CA configuration of a subscription
/// </summary>
public class DBShieldNetworkSubParent : IShieldCAProfile
{
    /// <summary>
    /// The tenant ID of the EZCA subscription
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string? TenantID { get; set; }
    /// <summary>
    /// the subscription ID of the EZCA subscription
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string? SubscriptionID { get; set; }
    /// <summary>
    /// The profile ID of the EZCA profile associated to Shields
    /// </summary>
    [JsonPropertyName("ProfileID")]
    public string ProfileID { get; set; } = string.Empty;
    /// <summary>
    /// The zero trust shield root endpoint url of the created ACME CA for MDMs
    /// </summary>
    [JsonPropertyName("EZCAUrl")]
    public string EZCAUrl { get; set; } = string.Empty;
    /// <summary>
    /// The CA id of the cert freshly generated or existing parent cert
    /// </summary>
    [JsonPropertyName("ParentCAID")]
    public string ParentCAID { get; set; } = string.Empty;
    /// <summary>
    /// The PEM of the CA cert
    /// </summary>
    [JsonPropertyName("ParentPEMCertificate")]
    public string ParentPEMCertificate { get; set; } = string.Empty;
    /// <summary>
    /// The issuing CA ID when generating
    /// </summary>
    [JsonPropertyName("IssuingCAID")]
    public string IssuingCAID { get; set; } = string.Empty;
    /// <summary>
    /// The issuing CA template if used a template
    /// </summary>
    [JsonPropertyName("IssuingCATemplate")]
    public string IssuingCATemplate { get; set; } = string.Empty;
    /// <summary>
    /// The PEM of the issuing CA
    /// </summary>
    [JsonPropertyName("IssuingPEMCertificate")]
    public string IssuingPEMCertificate { get; set; } = string.Empty;
    /// <summary>
    /// The EZCA CA location
    /// </summary>
    [JsonPropertyName("CALocation")]
    public string CALocation { get; set; } = string.Empty;
    /// <summary>
    /// The PEM of the pending CSR
    /// </summary>
    [JsonPropertyName("PendingCSR")]
    public string PendingCSR { get; set; } = string.Empty;
    /// <summary>
    /// True if using Azure or AWS Connect
    /// </summary>
    [JsonPropertyName("OnPremInfra")]
    public bool OnPremInfra { get; set; } = true;
    /// <summary>
    /// Indicates that the configuration has Windows Hello for business or WHFB
    /// enabled
    /// </summary>
    [JsonPropertyName("OnPremWindowsHello")]
    public bool OnPremWindowsHello { get; set; } = true;
    /// <summary>
    /// Indicates that the datamodel is being used to store and display addition settings to MDM JSON control settings
    /// </summary>
    [JsonPropertyName("MdmProfilesManagedByShield")]
    public bool MdmProfilesManagedByShield { get; set; }
    /// <summary>
    /// Indicates that the datamodel is being used to store and display addition settings to MDM JSON control settings
    /// the delpoyment is adding WpC Static SCEP, NDES SCEP Only, and automatically generates profiles and leverages
    /// the profiles from ZeroTrustShield
    /// </summary>
    [JsonPropertyName("MDMsUseStaticSCEP")]
    [NotMapped]
    public bool MDMsUseStaticSCEP { get; set; }
    /// <summary>
    /// Indicates that the datamodel is being used to store and display addition settings to MDM JSON control settings
    /// the delpoyment is adding WpC Static SCEP
    /// the delpoyment is adding WpC ACME, WpC ESTEN, and automatically generates profiles and leverages
    /// the profiles from ZeroTrustShield
    /// </summary>
    [JsonPropertyName("MDMsUseACME")]
    [NotMapped]
    public bool MDMsUseACME { get; set; }
    /// <summary>
    /// marks that the portal has provided generated templates and we can show a success message to end user
    /// </summary>
    [JsonPropertyName("MdmStepConfigured")]
    public bool MdmStepConfigured { get; set; }
    /// <summary>
    /// Used to indicate if the root CA is hosted in Entra ID or is managed on premisis
    /// if not hosted in EntraID then we ask for a CSR email to share with an offline CA admin
    /// to have them sign it.
    /// When utilize this field is placed under the exists fields on the model which is a different
    /// class path
    /// </summary>
    [JsonPropertyName("ExternalRootCA")]
    public bool ExternalRootCA { get; set; }
    /// <summary>
    /// marks if the setup has been finished or not for hosted scenarios with ACME
    /// </summary>
    [JsonPropertyName("FinishedSetup")]
    public bool FinishedSetup { get; set; }

    /// <summary>
    /// indicates if the association has been deleted
    /// </summary>
    [JsonPropertyName("Deleted")]
    public bool? Deleted { get; set; }
    /// <summary>
    /// if the association has been deleted when it was deleted
    /// </summary>
    [JsonPropertyName("DeletedDate")]
    public DateTimeOffset? DeletedDate { get; set; }
    /// <summary>
    /// should only be updated when performing a soft delete and the deleted property is being set to true
    /// not used on initial creation
    /// </summary>
    [JsonPropertyName("DeletedBy")]
    public string DeletedBy { get; set; } = string.Empty;
    /// <summary>
    /// Used for deserialization; OnPremInfra and OnPremWindowsHello default to true when absent
    /// from the JSON.
    /// </summary>
    [JsonConstructor]
    public DBShieldNetworkSubParent()
    {
    }
    /// <summary>
    /// Automatically creates configures a new networking CA based on an onboarding request
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="onboardingRequest"></param>
    public DBShieldNetworkSubParent(
        string tenantID,
        NetworkingOnboardingModel onboardingRequest
        )
    {
        // Only identity and the three infrastructure flags come from onboarding; all CA, PEM and
        // CSR fields start empty and setup flags false.
        TenantID = tenantID;
        SubscriptionID = onboardingRequest.SubscriptionID;
        ProfileID = onboardingRequest.ProfileID;
        ExternalRootCA = onboardingRequest.ExternalRootCA;
        OnPremInfra = onboardingRequest.OnPremInfra;
        OnPremWindowsHello = onboardingRequest.OnPremWindowsHello;
    }
    /// <summary>
    /// creates a copy of the shield CA and allows us to update properties on that handle
    /// </summary>
    /// <param name="source"></param>
    public DBShieldNetworkSubParent(DBShieldNetworkSubParent source)
    {
        // MDMsUseStaticSCEP and MDMsUseACME are not copied; both are not mapped to storage and
        // start false on the copy.
        TenantID = source.TenantID;
        SubscriptionID = source.SubscriptionID;
        ProfileID = source.ProfileID;
        EZCAUrl = source.EZCAUrl;
        ParentCAID = source.ParentCAID;
        ParentPEMCertificate = source.ParentPEMCertificate;
        IssuingCAID = source.IssuingCAID;
        IssuingPEMCertificate = source.IssuingPEMCertificate;
        IssuingCATemplate = source.IssuingCATemplate;
        CALocation = source.CALocation;
        PendingCSR = source.PendingCSR;
        OnPremInfra= source.OnPremInfra;
        OnPremWindowsHello = source.OnPremWindowsHello;
        ExternalRootCA = source.ExternalRootCA;
        FinishedSetup = source.FinishedSetup;
        MdmStepConfigured = source.MdmStepConfigured; 
        MdmProfilesManagedByShield = source.MdmProfilesManagedByShield;
        // Soft-delete state is carried over, so a copy of a deleted configuration stays deleted.
        Deleted = source.Deleted;
        DeletedDate = source.DeletedDate;
        DeletedBy = source.DeletedBy;
    }

}
