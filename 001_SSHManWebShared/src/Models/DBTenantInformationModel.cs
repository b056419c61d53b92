/*
 * Stores one tenant's billing subscription together with its GitHub, key-location and SIEM
 * settings. It is built from an existing record, from an admin form (AdminTenantInfoModel), or
 * from an Azure Marketplace SaaS subscription. Each constructor sets BYOK by checking the plan
 * name against an offer list from AppConstants. The SIEM validity check is the same one that
 * DBSubscriptionInfo uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Tenant Modal responsible for storing Tenant Information.  Do not use this for API responses, use TenantInformationModel instead. 
/// </summary>
public class DBTenantInformationModel
{
    #region Constructors

    public DBTenantInformationModel() { }

    /// <summary>
    /// Only the tenant, GitHub, key-location and BYOK settings are copied. SubscriptionID,
    /// PlanName, FriendlyName, BillingOwners, IsActive and the SIEM fields are left at their
    /// defaults, so the copy has an empty owner list and IsActive false.
    /// </summary>
    public DBTenantInformationModel(DBTenantInformationModel oldTenantInfo)
    {
        TenantID = oldTenantInfo.TenantID;
        DualKeyRequired = oldTenantInfo.DualKeyRequired;
        GitHubEnabled = oldTenantInfo.GitHubEnabled;
        GitHubCertLength = oldTenantInfo.GitHubCertLength;
        KeyLocation = oldTenantInfo.KeyLocation;
        BYOK = oldTenantInfo.BYOK;
        GhSuffixMapping = oldTenantInfo.GhSuffixMapping;
        GHSuffix = oldTenantInfo.GHSuffix;
    }

    /// <summary>
    /// Here the tenant ID comes from the argument, not from the form. BYOK is true only when the
    /// form's PlanName appears in BYOKSTRIPEOFFERS, and the record is always marked active.
    /// </summary>
    public DBTenantInformationModel(AdminTenantInfoModel oldTenantInfo, string tenantId)
    {
        TenantID = tenantId;
        DualKeyRequired = oldTenantInfo.DualKeyRequired;
        GitHubEnabled = oldTenantInfo.GitHubEnabled;
        GitHubCertLength = oldTenantInfo.GitHubCertLength;
        GhSuffixMapping = oldTenantInfo.GhSuffixMapping;
        GHSuffix = oldTenantInfo.GHSuffix;
        KeyLocation = oldTenantInfo.KeyLocation;
        BYOK = AppConstants.BYOKSTRIPEOFFERS.Contains(oldTenantInfo.PlanName);
        PlanName = oldTenantInfo.PlanName;
        SubscriptionID = oldTenantInfo.SubscriptionID;
        FriendlyName = oldTenantInfo.FriendlyName;
        // Every form owner becomes a billing owner tied to the form's SubscriptionID. The entries
        // are appended to the list created by the property initializer.
        foreach (AADObjectModel i in oldTenantInfo.Owners)
        {
            BillingOwners.Add(new DBBillingOwners(i, oldTenantInfo.SubscriptionID));
        }
        IsActive = true;
    }

    /// <summary>
    /// The tenant comes from the caller's claims, and the subscription ID, plan and active flag
    /// come from the separate arguments instead of the form. So BYOK is decided from PlanID, not
    /// from the form's PlanName.
    /// </summary>
    public DBTenantInformationModel(AdminTenantInfoModel oldTenantInfo, UserInfoFromClaimsModel userClaimInfo, string PlanID, string status, string subID, bool isActive, int supportLevel)
    {
        SubscriptionID = subID;
        PlanName = PlanID;
        FriendlyName = oldTenantInfo.FriendlyName;
        TenantID = userClaimInfo.TenantId;
        DualKeyRequired = oldTenantInfo.DualKeyRequired;
        GitHubEnabled = oldTenantInfo.GitHubEnabled;
        GitHubCertLength = oldTenantInfo.GitHubCertLength;
        GhSuffixMapping = oldTenantInfo.GhSuffixMapping;
        GHSuffix = oldTenantInfo.GHSuffix;
        KeyLocation = oldTenantInfo.KeyLocation;
        BYOK = AppConstants.BYOKSTRIPEOFFERS.Contains(PlanName);
        IsActive = isActive;
        SupportType = supportLevel;
        foreach (AADObjectModel i in oldTenantInfo.Owners)
        {
            BillingOwners.Add(new DBBillingOwners(i, subID));
        }
    }

    // Constructor for a SaaS subscription from the Azure MarketPlace
    public DBTenantInformationModel(SaaSSubSubscription saaSSub)
    {
        // Marketplace records start with GitHub and dual-key turned off, a GitHubCertLength of 8
        // and a key location of eastus. BYOK is checked against BYOKAZUREOFFERS instead of the
        // Stripe list.
        SubscriptionID = saaSSub.id;
        PlanName = saaSSub.planId;
        FriendlyName = saaSSub.name;
        TenantID = saaSSub.purchaser.tenantId;
        DualKeyRequired = false;
        GitHubEnabled = false;
        GitHubCertLength = 8;
        BYOK = AppConstants.BYOKAZUREOFFERS.Contains(PlanName);
        // The comparison ignores case, so "subscribed" gives IsActive true, while any other
        // status, such as a pending one, gives false.
        IsActive = saaSSub.saasSubscriptionStatus.Equals("Subscribed", System.StringComparison.InvariantCultureIgnoreCase);
        AzureBilling = true;
        KeyLocation = "eastus";
        BillingOwners.Add(new DBBillingOwners(saaSSub));
    }

    #endregion Constructors
    #region Properties

    /// <summary>
    /// SubscriptionID is the entity key, so a tenant has one row for each billing subscription.
    /// </summary>
    [Key]
    [Required]
    [JsonPropertyName(nameof(SubscriptionID))]
    public string SubscriptionID { get; set; }

    [Required]
    [JsonPropertyName(nameof(PlanName))]
    public string PlanName { get; set; }

    [Required]
    [JsonPropertyName(nameof(FriendlyName))]
    public string FriendlyName { get; set; }

    [Required]
    [JsonPropertyName(nameof(TenantID))]
    public string TenantID { get; set; }

    [Required]
    [JsonPropertyName(nameof(DualKeyRequired))]
    public bool DualKeyRequired { get; set; }

    [Required]
    [JsonPropertyName(nameof(GitHubEnabled))]
    public bool GitHubEnabled { get; set; }

    [Required]
    [JsonPropertyName(nameof(BillingOwners))]
    public List<DBBillingOwners> BillingOwners { get; set; } = new();

    [JsonPropertyName(nameof(BYOK))]
    public bool BYOK { get; set; }

    [JsonPropertyName(nameof(IsActive))]
    public bool IsActive { get; set; }

    [JsonPropertyName(nameof(Deleted))]
    public bool Deleted { get; set; }

    [JsonPropertyName(nameof(AzureBilling))]
    public bool AzureBilling { get; set; } = false;

    [JsonPropertyName(nameof(KeyLocation))]
    public string KeyLocation { get; set; }

    [JsonPropertyName(nameof(GhTokenLocation))]
    public string GhTokenLocation { get; set; }

    [JsonPropertyName(nameof(GhMappingEnabled))]
    public bool GhMappingEnabled { get; set; } = false;

    [JsonPropertyName(nameof(GhSuffixMapping))]
    public bool GhSuffixMapping { get; set; } = false;

    [JsonPropertyName(nameof(GHSuffix))]
    public string GHSuffix { get; set; } = string.Empty;

    [JsonPropertyName(nameof(GhUrl))]
    public string GhUrl { get; set; }

    // GitHubCertLength
    [JsonPropertyName(nameof(GitHubCertLength))]
    public int GitHubCertLength { get; set; }

    //Support Type
    [JsonPropertyName(nameof(SupportType))]
    public int SupportType { get; set; } = 0;

    //SIEMS 
    //3rd Party SIEM Connectivity
    [JsonPropertyName(nameof(SIEMConnected))]
    public bool SIEMConnected { get; set; } = false;

    //Type of SIEM
    [JsonPropertyName(nameof(SIEMType))]
    public string SIEMType { get; set; } = "Sentinel";

    [JsonPropertyName(nameof(SIEMID))]
    public string SIEMID { get; set; }

    /// <summary>
    /// In JSON this property is named "SIEMKey", not SIEMKeyLocation, so payloads must use that
    /// name.
    /// </summary>
    [JsonPropertyName("SIEMKey")]
    public string SIEMKeyLocation { get; set; }

    //Sentinel Workspace DataCollector URL
    [JsonPropertyName(nameof(SIEMURL))]
    public string SIEMURL { get; set; }

    //Sentinel tabel name for Log table. 
    [JsonPropertyName(nameof(SIEMTopic))]
    public string SIEMTopic { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Returns true only when a Sentinel SIEM is connected, its ID matches a
    /// subscriptions/resourceGroups/providers/workspaces path (ignoring case, with an optional
    /// leading slash), and SIEMKeyLocation appears in AppConstants.AZUREREGIONS.
    /// </summary>
    public bool IsNewLogAnalyticsSiem()
    {
        if (!SIEMConnected || SIEMType != "Sentinel")
        {
            return false;
        }

        if (String.IsNullOrWhiteSpace(SIEMID) || String.IsNullOrWhiteSpace(SIEMKeyLocation))
        {
            return false;
        }

        Match resourceMatch = Regex.Match(SIEMID, @"\/?subscriptions\/(?<subscriptionId>[^\/]+)\/resourceGroups\/(?<resourceGroup>[^\/]+)\/providers\/[^\/]+\/workspaces\/(?<workspace>[^\/]+)", RegexOptions.IgnoreCase);

        if (!resourceMatch.Success)
        {
            return false;
        }

        return AppConstants.AZUREREGIONS.Contains(SIEMKeyLocation);
    }

    #endregion
}
