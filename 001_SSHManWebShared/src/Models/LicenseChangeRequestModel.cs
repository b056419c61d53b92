/*
 * Carries a licence change for one subscription: whether the whole tenant is licensed, the seat
 * count and the licensed groups. The parameterless constructor serves JSON and starts with
 * FullTenantLicense set to true.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class LicenseChangeRequestModel
{
    [JsonConstructor]
    public LicenseChangeRequestModel() { }

    /// <summary>
    /// Reads the ID and full-tenant flag from the nested SubscriptionDetails, which must be
    /// non-null. The groups list is shared, not copied.
    /// </summary>
    public LicenseChangeRequestModel(ShieldSubscriptionDetails subscriptionDetails)
    {
        SubscriptionID = subscriptionDetails.SubscriptionDetails.SubscriptionID;
        LicensedGroups = subscriptionDetails.LicensedGroups;
        LicensedSeatCount = subscriptionDetails.LicensedSeatCount;
        FullTenantLicense = subscriptionDetails.SubscriptionDetails.FullTenantLicense;
    }

    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = null!;

    [JsonPropertyName("FullTenantLicense")]
    public bool FullTenantLicense { get; set; } = true;

    [JsonPropertyName("LicensedSeatCount")]
    public long LicensedSeatCount { get; set; }

    [JsonPropertyName("LicensedGroups")]
    public List<AADObjectModel> LicensedGroups { get; set; } = new();
}
