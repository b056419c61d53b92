/*
 * Assembles the subscription view sent to a client: the subscription record, the role member lists
 * and the licensing counts. It also carries flags saying whether the caller holds owner, network
 * admin or identity admin rights. The first constructor seeds a new subscription with the
 * signed-in user in six roles. The second sorts stored permission rows by their PermissionLevel
 * text and matches the role members against the caller's group IDs. Only those three rights get a
 * flag, and the other roles are listed but not checked.
 */
using System.Text.Json.Serialization;


namespace SSHManWeb.Shared.Models;

public class ShieldSubscriptionDetails
{
    [JsonConstructor]
    public ShieldSubscriptionDetails() { }

    /// <summary>
    /// dbSub is stored by reference. CredentialManagers, InventoryManagers and LicensedGroups stay
    /// empty, and the Is flags keep their false default.
    /// </summary>
    public ShieldSubscriptionDetails(DBShieldSubModel dbSub, UserInfoFromClaimsModel userInfo)
    {
        SubscriptionDetails         = dbSub;
        SubscriptionOwners          = [new AADObjectModel(userInfo.UserGuid, userInfo.UserName, "User")];
        LogsReaders                 = [new AADObjectModel(userInfo.UserGuid, userInfo.UserName, "User")];
        NetworkAdministrators       = [new AADObjectModel(userInfo.UserGuid, userInfo.UserName, "User")];
        NetworkLogReaders           = [new AADObjectModel(userInfo.UserGuid, userInfo.UserName, "User")];
        IdentityAdministrators      = [new AADObjectModel(userInfo.UserGuid, userInfo.UserName, "User")];
        IdentityLogReaders          = [new AADObjectModel(userInfo.UserGuid, userInfo.UserName, "User")];
    }

    public ShieldSubscriptionDetails(
        DBShieldSubModel dbSub,
        List<DBSubscriptionOwnerModel> owners,
        List<string> userGroups,
        List<DBSubscriptionLicensedUserModel> licensedUsers,
        long tenantUserCount,
        long licensedSeatCount
    )
    {
        // Works on a new DBShieldSubModel built from dbSub, so clearing SIEMKeyLocation below is
        // done on that instance rather than on the caller's object.
        SubscriptionDetails         = new DBShieldSubModel(dbSub);

        // The key location is kept only when IsNewLogAnalyticsSiem returns true, and in every
        // other case the client receives an empty string.
        if (!dbSub.IsNewLogAnalyticsSiem())
        {
            SubscriptionDetails.SIEMKeyLocation = string.Empty;
        }

        // Roles are picked by an exact, case-sensitive match on PermissionLevel. A row with any
        // other text lands in no list, and an object with several rows appears in each matching
        // list. owners must not be null.
        SubscriptionOwners          = owners.Where(x => x.PermissionLevel == "Owner").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        // True when any owner entry's ObjectId is among the caller's group IDs. With an empty
        // userGroups it is always false, and the same test drives IsNetworkAdmin and
        // IsIdentityAdmin.
        IsOwner                     = SubscriptionOwners.Any(x => userGroups.Contains(x.ObjectId));
        LogsReaders                 = owners.Where(x => x.PermissionLevel == "Logs Reader").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        NetworkAdministrators       = owners.Where(x => x.PermissionLevel == "Network Admin").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        IsNetworkAdmin              = NetworkAdministrators.Any(x => userGroups.Contains(x.ObjectId));
        NetworkLogReaders           = owners.Where(x => x.PermissionLevel == "Network Reader").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        IdentityAdministrators      = owners.Where(x => x.PermissionLevel == "Identity Admin").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        IsIdentityAdmin             = IdentityAdministrators.Any(x => userGroups.Contains(x.ObjectId));
        IdentityLogReaders          = owners.Where(x => x.PermissionLevel == "Identity Reader").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        CredentialManagers          = owners.Where(x => x.PermissionLevel == "Credential Manager").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        InventoryManagers           = owners.Where(x => x.PermissionLevel == "Inventory Manager").Select(o => new AADObjectModel(o.ObjectID, o.DisplayName, o.ObjectType)).ToList();
        // A null licensedUsers leaves LicensedGroups as its empty default instead of throwing.
        if (licensedUsers != null)
        {
            LicensedGroups          = licensedUsers.Select(l => new AADObjectModel(l.ObjectID, l.DisplayName, l.ObjectType)).ToList();
        }
        // The counts are copied without any comparison or range check.
        TenantUserCount             = tenantUserCount;
        LicensedSeatCount           = licensedSeatCount;
    }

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

    [JsonPropertyName("LicensedGroups")]
    public List<AADObjectModel> LicensedGroups { get; set; } = [];

    [JsonPropertyName("SubscriptionDetails")]
    public DBShieldSubModel SubscriptionDetails { get; set; }


    [JsonPropertyName("IsOwner")]
    public bool IsOwner { get; set; }


    [JsonPropertyName("IsNetworkAdmin")]
    public bool IsNetworkAdmin { get; set; }


    [JsonPropertyName("IsIdentityAdmin")]
    public bool IsIdentityAdmin { get; set; }


    [JsonPropertyName("TenantUserCount")]
    public long TenantUserCount { get; set; } = 0;


    [JsonPropertyName("LicensedSeatCount")]
    public long LicensedSeatCount { get; set; } = 0;
}
