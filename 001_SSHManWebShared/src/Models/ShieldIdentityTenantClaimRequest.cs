/*
 * Carries a tenant claim request: the domain endings to claim, plus flags for finished identity
 * onboarding and enabled government ID.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityTenantClaimRequest
    {
        public ShieldIdentityTenantClaimRequest()
        {
        }

        /// <summary>
        /// Stores the passed list reference as it is. Later changes to that list show through, and
        /// a null argument replaces the empty default.
        /// </summary>
        public ShieldIdentityTenantClaimRequest(List<string> domainEndings, bool identityOnboardingFinished, bool governmentIDEnabled)
        {
            DomainEndings = domainEndings;
            IdentityOnboardingFinished = identityOnboardingFinished;
            GovernmentIDEnabled = governmentIDEnabled;
        }

        [JsonPropertyName("DomainEndings")]
        public List<string> DomainEndings { get; set; } = [];

        [JsonPropertyName("IdentityOnboardingFinished")]
        public bool IdentityOnboardingFinished { get; set; }

        [JsonPropertyName("GovernmentIDEnabled")]
        public bool GovernmentIDEnabled { get; set; }
    }
}
