/*
 * Reports whether a tenant is already claimed by another subscription and, if so, which
 * subscription and region hold it.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityTenantClaimStatus
    {
        public ShieldIdentityTenantClaimStatus()
        {
        }

        /// <summary>
        /// Without this constructor the flag stays false and the ID and region stay empty, which is
        /// how a default-built status reads.
        /// </summary>
        public ShieldIdentityTenantClaimStatus(bool claimedByAnotherSubscription, string claimingSubscriptionID, string claimingRegion)
        {
            ClaimedByAnotherSubscription = claimedByAnotherSubscription;
            ClaimingSubscriptionID = claimingSubscriptionID;
            ClaimingRegion = claimingRegion;
        }

        [JsonPropertyName("ClaimedByAnotherSubscription")]
        public bool ClaimedByAnotherSubscription { get; set; }

        [JsonPropertyName("ClaimingSubscriptionID")]
        public string ClaimingSubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("ClaimingRegion")]
        public string ClaimingRegion { get; set; } = string.Empty;
    }
}
