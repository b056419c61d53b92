/*
 * Builds the administrator view of a subscription: its info plus three role lists of directory
 * objects. One constructor sorts stored permission rows into owners, logs readers and network
 * administrators. The other puts the current user into all three roles.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SubscriptionAdminModel
{
    [JsonPropertyName("SubscriptionInfo")]
    public DBSubscriptionInfo SubscriptionInfo { get; set; }

    [JsonPropertyName("SubscriptionOwners")]
    public List<AADObjectModel> SubscriptionOwners { get; set; } = new();

    [JsonPropertyName("LogsReaders")]
    public List<AADObjectModel> LogsReaders { get; set; } = new();

    [JsonPropertyName("NetworkAdministrators")]
    public List<AADObjectModel> NetworkAdministrators { get; set; } = new();

    public SubscriptionAdminModel() { }

    public SubscriptionAdminModel(DBSubscriptionInfo subscriptionInfo, List<DBRADIUSSubscriptionOwners> subscriptionOwners)
    {
        SubscriptionInfo = subscriptionInfo;

        // Unless the subscription uses the new Log Analytics SIEM, the SIEM key location is
        // cleared on the passed object itself, because SubscriptionInfo refers to that same
        // object.
        if (!subscriptionInfo.IsNewLogAnalyticsSiem())
        {
            SubscriptionInfo.SIEMKeyLocation = string.Empty;
        }

        // Permission levels match by exact, case-sensitive string. Rows with any other level are
        // dropped, and duplicate rows are added once each.
        foreach (var owner in subscriptionOwners)
        {
            if (owner.PermissionLevel == "Owner")
            {
                SubscriptionOwners.Add(new AADObjectModel(owner.ObjectId, owner.DisplayName, owner.ObjectType));
                continue;
            }

            if (owner.PermissionLevel == "LogsReader")
            {
                LogsReaders.Add(new AADObjectModel(owner.ObjectId, owner.DisplayName, owner.ObjectType));
                continue;
            }

            if (owner.PermissionLevel == "NetworkAdmin")
            {
                NetworkAdministrators.Add(new AADObjectModel(owner.ObjectId, owner.DisplayName, owner.ObjectType));
            }
        }
    }

    public SubscriptionAdminModel(DBRadiusSubscriptionModel subscriptionInfo, UserInfoFromClaimsModel userClaimInfo)
    {
        // Gives all three roles to the same user, typed as User.
        SubscriptionInfo = new DBSubscriptionInfo(subscriptionInfo);
        SubscriptionOwners.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
        LogsReaders.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
        NetworkAdministrators.Add(new AADObjectModel(userClaimInfo.UserGuid, userClaimInfo.UserName, "User"));
    }
}
