/*
 * Records that a shield instance, named by subject, claimed a tenant under a subscription. It also
 * stores when the claim was made and whether identity onboarding finished and government ID is on.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldIdentityTenantClaim
    {
        [JsonPropertyName("TenantID"), StringLength(40)]
        public string TenantID { get; set; } = string.Empty;

        [JsonPropertyName("SubscriptionID"), StringLength(40)]
        public string SubscriptionID { get; set; } = string.Empty;

        [JsonPropertyName("ShieldInstanceSubjectName"), StringLength(256)]
        public string ShieldInstanceSubjectName { get; set; } = string.Empty;

        public DBShieldIdentityTenantClaim()
        {
        }

        /// <summary>
        /// Copies each argument into the property of the same name. An instance from the
        /// parameterless constructor has empty strings, false flags and a default DateClaimed until
        /// its setters run.
        /// </summary>
        public DBShieldIdentityTenantClaim(
            string tenantID,
            string subscriptionID,
            string shieldInstanceSubjectName,
            DateTimeOffset dateClaimed,
            bool identityOnboardingFinished,
            bool governmentIDEnabled)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            ShieldInstanceSubjectName = shieldInstanceSubjectName;
            DateClaimed = dateClaimed;
            IdentityOnboardingFinished = identityOnboardingFinished;
            GovernmentIDEnabled = governmentIDEnabled;
        }

        [JsonPropertyName("DateClaimed")]
        public DateTimeOffset DateClaimed { get; set; }

        [JsonPropertyName("IdentityOnboardingFinished")]
        public bool IdentityOnboardingFinished { get; set; }

        [JsonPropertyName("GovernmentIDEnabled")]
        public bool GovernmentIDEnabled { get; set; }
    }
}
