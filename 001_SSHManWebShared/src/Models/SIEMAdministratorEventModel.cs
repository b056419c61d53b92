/*
 * Bundles an administrator's change to a subscription for event logging: the state before and
 * after, the acting user and a free-text action label. The parameterless constructor serves
 * deserialization, while the four-argument one only stores its arguments, so a null passed in is
 * kept and written as JSON null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SIEMAdministratorEventModel
    {
        [JsonPropertyName("OriginalSubscription")]
        public SubscriptionAdminModel? OriginalSubscription { get; set; }

        [JsonPropertyName("NewSubscription")]
        public SubscriptionAdminModel? NewSubscription { get; set; }

        [JsonPropertyName("User")]
        public UserInfoFromClaimsModel? User { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        public SIEMAdministratorEventModel() { }

        public SIEMAdministratorEventModel(SubscriptionAdminModel originalSubscription, SubscriptionAdminModel newSubscription, UserInfoFromClaimsModel user, string action)
        {
            OriginalSubscription = originalSubscription;
            NewSubscription = newSubscription;
            User = user;
            Action = action;
        }
    }
}
