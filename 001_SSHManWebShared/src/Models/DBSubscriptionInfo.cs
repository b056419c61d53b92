/*
 * Describes one subscription as it is stored in the database, and is built either from another
 * stored subscription or from a Shield or RADIUS source model. Each constructor copies its own set
 * of fields, so any property a constructor does not set keeps its declared default.
 * IsNewLogAnalyticsSiem checks whether the SIEM settings describe a Sentinel workspace resource in
 * a known region. OffersSelfServicePasswords evaluates, on a single object, the same rule that
 * OffersSelfServicePasswordsPredicate exposes for queries.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// AzureSSHMan subscription stored in the database.  Do not use this for API responses, use SubscriptionInfo instead.
/// </summary>
public class DBSubscriptionInfo
{
    #region Constructors

    /// <summary>
    /// Default constructor needed for deserialization
    /// </summary>
    public DBSubscriptionInfo() { }

    /// <summary>
    /// Create a new DBSubscriptionInfo object from an exiting one, creating a copy.
    /// </summary>
    /// <param name="subscription"></param>
    public DBSubscriptionInfo(DBSubscriptionInfo subscription)
    {
        // Only the fields listed here are copied. NotificationEmail, the password rules,
        // ShieldSub, ShieldInstanceOwner, DefaultUserName and the other unlisted properties come
        // back at their initializer defaults, so PasswordMinimumLength is 8 and ShieldSub is false
        // in the copy.
        SubscriptionId = subscription.SubscriptionId;
        TenantId = subscription.TenantId;
        FriendlyName = subscription.FriendlyName;
        Active = subscription.Active;
        Deleted = subscription.Deleted;
        BlockAuthentication = subscription.BlockAuthentication;
        SupportPlan = subscription.SupportPlan;
        SIEMConnected = subscription.SIEMConnected;
        SIEMID = subscription.SIEMID;
        SIEMKeyLocation = subscription.SIEMKeyLocation;
        SIEMURL = subscription.SIEMURL;
        SIEMType = subscription.SIEMType;
        SIEMTopic = subscription.SIEMTopic;
        MSPManaged = subscription.MSPManaged;
        MSPTenantID = subscription.MSPTenantID;
    }

    /// <summary>
    /// Create a new Shield based DBSubscriptionInfo object from an exiting DBShieldSubModel
    /// </summary>
    public DBSubscriptionInfo(DBShieldSubModel shieldSub, string subjectName)
    {
        // The Shield source supplies no BlockAuthentication or MSP values, so those stay false and
        // empty. ShieldSub is forced to true and the caller's subjectName becomes the instance
        // owner.
        SubscriptionId = shieldSub.SubscriptionID;
        TenantId = shieldSub.TenantID;
        FriendlyName = shieldSub.FriendlyName;
        Active = shieldSub.Active;
        Deleted = shieldSub.Deleted;
        SupportPlan = shieldSub.SupportPlan;
        SIEMConnected = shieldSub.SIEMConnected;
        SIEMID = shieldSub.SIEMID;
        SIEMKeyLocation = shieldSub.SIEMKeyLocation;
        SIEMURL = shieldSub.SIEMURL;
        SIEMType = shieldSub.SIEMType;
        SIEMTopic = shieldSub.SIEMTopic;
        ShieldSub = true;
        ShieldInstanceOwner = subjectName;
        // This overrides the declared default of true. Because ShieldSub is also true,
        // OffersSelfServicePasswords returns false for every object built by this constructor.
        AllowUserSelfServicePasswords = false;
    }

    /// <summary>
    /// Create a new RADIUS based DBSubscriptionInfo object from an exiting RadiusSubscriptionModel object.
    /// </summary>
    /// <param name="subscription"></param>
    public DBSubscriptionInfo(DBRadiusSubscriptionModel subscription)
    {
        SubscriptionId = subscription.SubscriptionId;
        TenantId = subscription.TenantId;
        FriendlyName = subscription.SubscriptionName;
        Active = subscription.Activated;
        Deleted = false;
        // SharedHosting is tested first, so a source with both SharedHosting and ManagedHosted set
        // gets plan 0. A source with neither set falls through to plan 2.
        if (subscription.SharedHosting)
        {
            SupportPlan = 0;
        }
        else if (subscription.ManagedHosted)
        {
            SupportPlan = 1;
        }
        else
        {
            SupportPlan = 2;
        }
        // A RADIUS subscription starts with no SIEM connection, and the SIEM fields are set to the
        // same values as the property defaults.
        SIEMConnected = false;
        SIEMID = string.Empty;
        SIEMKeyLocation = string.Empty;
        SIEMURL = string.Empty;
        SIEMType = "Sentinel";
        SIEMTopic = string.Empty;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// SubscriptionId is the entity key, so two stored rows cannot share a value.
    /// </summary>
    [MaxLength(50)]
    [Key]
    [JsonPropertyName(nameof(SubscriptionId))]
    public string SubscriptionId { get; set; }

    [MaxLength(50)]
    [JsonPropertyName(nameof(TenantId))]
    public string TenantId { get; set; }

    [MaxLength(100)]
    [JsonPropertyName(nameof(FriendlyName))]
    public string FriendlyName { get; set; }

    [JsonPropertyName(nameof(Active))]
    public bool Active { get; set; }

    [JsonPropertyName(nameof(Deleted))]
    public bool Deleted { get; set; }

    [JsonPropertyName(nameof(SupportPlan))]
    public int SupportPlan { get; set; }

    [JsonPropertyName(nameof(SIEMConnected))]
    public bool SIEMConnected { get; set; }

    [JsonPropertyName(nameof(NotificationEmail))]
    public string NotificationEmail { get; set; } = "";

    [JsonPropertyName(nameof(AllowCustomUserNames))]
    public bool AllowCustomUserNames { get; set; }

    [JsonPropertyName(nameof(AllowAdminPasswordRetrieval))]
    public bool AllowAdminPasswordRetrieval { get; set; }

    [JsonPropertyName(nameof(AllowUserSelfServicePasswords))]
    public bool AllowUserSelfServicePasswords { get; set; } = true;

    [JsonPropertyName(nameof(PasswordResetPeriod))]
    public int PasswordResetPeriod { get; set; }

    [MaxLength(256)]
    [JsonPropertyName(nameof(SIEMID))]
    public string SIEMID { get; set; } = string.Empty;

    [MaxLength(256)]
    [JsonPropertyName(nameof(SIEMKeyLocation))]
    public string SIEMKeyLocation { get; set; } = string.Empty;

    [MaxLength(256)]
    [JsonPropertyName(nameof(SIEMURL))]
    public string SIEMURL { get; set; } = string.Empty;

    [MaxLength(256)]
    [JsonPropertyName(nameof(SIEMTopic))]
    public string SIEMTopic { get; set; } = string.Empty;

    [MaxLength(100)]
    [JsonPropertyName(nameof(SIEMType))]
    public string SIEMType { get; set; } = "Sentinel";

    [MaxLength(100)]
    [JsonPropertyName(nameof(DefaultUserName))]
    public string DefaultUserName { get; set; } = "User Principal Name";

    [JsonPropertyName(nameof(BlockAuthentication))]
    public bool BlockAuthentication { get; set; } = false;

    [JsonPropertyName(nameof(RequireSpecialCharactersPassword))]
    public bool RequireSpecialCharactersPassword { get; set; } = true;

    [JsonPropertyName(nameof(RequireNumbersPassword))]
    public bool RequireNumbersPassword { get; set; } = true;

    [JsonPropertyName(nameof(RequireUppercasePassword))]
    public bool RequireUppercasePassword { get; set; } = true;

    [JsonPropertyName(nameof(RequireLowercasePassword))]
    public bool RequireLowercasePassword { get; set; } = true;

    [JsonPropertyName(nameof(PasswordMinimumLength))]
    public int PasswordMinimumLength { get; set; } = 8;

    [JsonPropertyName(nameof(ShieldSub))]
    public bool ShieldSub { get; set; } = false;

    [JsonPropertyName(nameof(ShieldInstanceOwner))]
    public string ShieldInstanceOwner { get; set; } = string.Empty;

    [JsonPropertyName(nameof(MSPManaged))]
    public bool MSPManaged { get; set; } = false;

    [MaxLength(50)]
    [JsonPropertyName(nameof(MSPTenantID))]
    public string MSPTenantID { get; set; } = string.Empty;

    #endregion Properties

    #region Methods

    /// <summary>
    /// The checks run from cheapest to costliest: connection flag and type first, then blank
    /// fields, then the regex, then the region lookup. The type comparison is ordinal, so a
    /// SIEMType of "sentinel" in lower case returns false.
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

        // The match is case-insensitive and not anchored, and the leading slash is optional. For
        // example,
        // "subscriptions/a/resourceGroups/rg/providers/Microsoft.OperationalInsights/workspaces/ws"
        // passes, while an ID without a resourceGroups segment fails.
        Match resourceMatch = Regex.Match(SIEMID, @"\/?subscriptions\/(?<subscriptionId>[^\/]+)\/resourceGroups\/(?<resourceGroup>[^\/]+)\/providers\/[^\/]+\/workspaces\/(?<workspace>[^\/]+)", RegexOptions.IgnoreCase);

        if (!resourceMatch.Success)
        {
            return false;
        }

        // SIEMKeyLocation is treated as a region name here, and the result depends only on whether
        // AppConstants.AZUREREGIONS contains it.
        return AppConstants.AZUREREGIONS.Contains(SIEMKeyLocation);
    }

    /// <summary>
    /// As an expression tree, this predicate can be handed to a LINQ query provider to filter
    /// stored subscriptions. An object with AllowUserSelfServicePasswords true and ShieldSub false
    /// matches; if either condition fails, it does not.
    /// </summary>
    public static readonly Expression<Func<DBSubscriptionInfo, bool>> OffersSelfServicePasswordsPredicate = subscription => subscription.AllowUserSelfServicePasswords && !subscription.ShieldSub;

    /// <summary>
    /// Static initializers run in textual order, so this field must stay below the predicate.
    /// Otherwise Compile would be called on a null field. The predicate is compiled once and shared
    /// by every instance.
    /// </summary>
    private static readonly Func<DBSubscriptionInfo, bool> _offersSelfServicePasswords = OffersSelfServicePasswordsPredicate.Compile();

    public bool OffersSelfServicePasswords() => _offersSelfServicePasswords.Invoke(this);

    #endregion Methods
}
