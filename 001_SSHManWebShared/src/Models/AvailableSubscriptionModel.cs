/*
 * Exposes part of a tenant record, the subscription ID, plan name, friendly name and BYOK flag,
 * copied from a DBTenantInformationModel or set by a serializer through the empty constructor.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AvailableSubscriptionModel
    {
        public AvailableSubscriptionModel()
        {
        }
        public AvailableSubscriptionModel(DBTenantInformationModel oldTenantInfo)
        {
            BYOK = oldTenantInfo.BYOK;
            SubscriptionID = oldTenantInfo.SubscriptionID;
            PlanName = oldTenantInfo.PlanName;
            FriendlyName = oldTenantInfo.FriendlyName;
        }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("PlanName")]
        public string PlanName { get; set; }

        [JsonPropertyName("FriendlyName")]
        public string FriendlyName { get; set; }

        [JsonPropertyName("BYOK")]
        public bool BYOK { get; set; }
    }
}
