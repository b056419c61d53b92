/*
 * Builds the initial role assignment for a newly set-up subscription, making the signed-in user
 * the only member of four roles.
 */
using System.Text.Json.Serialization;


namespace SSHManWeb.Shared.Models;

public class ShieldSubAdminModel
{
    /// <summary>
    /// The role lists start empty rather than null.
    /// </summary>
    [JsonConstructor]
    public ShieldSubAdminModel() { }

    /// <summary>
    /// userClaimInfo is dereferenced without a check, so a null throws NullReferenceException.
    /// supportPlan goes only into the subscription model.
    /// </summary>
    public ShieldSubAdminModel(DBDeployedSubscription subscriptionInfo, UserInfoFromClaimsModel userClaimInfo, int supportPlan)
    {
        SubscriptionInfo        = new DBShieldSubModel(subscriptionInfo, supportPlan);
        // Each role gets its own AADObjectModel instance with type "User". NetworkLogReaders,
        // IdentityLogReaders, CredentialManagers and InventoryManagers stay empty.
        SubscriptionOwners.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
        LogsReaders.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
        NetworkAdministrators.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
        IdentityAdministrators.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
    }

    /// <summary>
    /// Has no initializer, so it is null after deserializing JSON that omits it.
    /// </summary>
    [JsonPropertyName("SubscriptionInfo")]
    public DBShieldSubModel SubscriptionInfo { get; set; }

    [JsonPropertyName("SubscriptionOwners")]
    public List<AADObjectModel> SubscriptionOwners { get; set; } = [];

    [JsonPropertyName("LogsReaders")]
    public List<AADObjectModel> LogsReaders { get; set; } = [];

    [JsonPropertyName("NetworkAdministrators")]
    public List<AADObjectModel> NetworkAdministrators { get; set; } = [];

    [JsonPropertyName("NetworkLogReaders")]
    public List<AADObjectModel> NetworkLogReaders { get; set; } = [];

    [JsonPropertyName("IdentityAdministrators")]
    public List<AADObjectModel> IdentityAdministrators { get; set; } = [];

    [JsonPropertyName("IdentityLogReaders")]
    public List<AADObjectModel> IdentityLogReaders { get; set; } = [];

    [JsonPropertyName("CredentialManagers")]
    public List<AADObjectModel> CredentialManagers { get; set; } = [];

    [JsonPropertyName("InventoryManagers")]
    public List<AADObjectModel> InventoryManagers { get; set; } = [];
}
