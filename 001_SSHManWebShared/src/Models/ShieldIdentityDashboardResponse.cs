/*
 * Carries the security-token dashboard payload: per-type stock rows, request rate, days of stock,
 * pending request counts, onboarding method counts, activity buckets and adoption figures, tagged
 * with a bucket granularity. A response is either filled through the full constructor or given
 * only a granularity. In the second case every list stays empty and Adoption is a fresh instance,
 * so neither constructor path leaves a collection null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityDashboardResponse
    {
        [JsonConstructor]
        public ShieldIdentityDashboardResponse() { }

        /// <summary>
        /// Sets only the granularity. The lists stay empty and Adoption stays a new instance, which
        /// gives a valid but empty dashboard.
        /// </summary>
        public ShieldIdentityDashboardResponse(
            DashboardBucketGranularity granularity)
        {
            Granularity = granularity;
        }

        /// <summary>
        /// Chains to the granularity constructor first, then throws on a null list or a null
        /// adoption. The numeric arguments are taken unchecked.
        /// </summary>
        public ShieldIdentityDashboardResponse(
            DashboardBucketGranularity granularity,
            List<ShieldIdentityDashboardSecurityTokenStock> securityTokenStock,
            double securityTokenRequestsPerDay,
            int? daysOfStock,
            int pendingApprovalRequests,
            int pendingAssignmentRequests,
            List<AuthMethodCountModel> onboardingMethods,
            List<ShieldIdentityDashboardActivityBucket> activityBuckets,
            ShieldIdentityDashboardAdoption adoption)
            : this(granularity)
        {
            ArgumentNullException.ThrowIfNull(securityTokenStock);
            ArgumentNullException.ThrowIfNull(onboardingMethods);
            ArgumentNullException.ThrowIfNull(activityBuckets);
            ArgumentNullException.ThrowIfNull(adoption);

            SecurityTokenStock = securityTokenStock;
            SecurityTokenRequestsPerDay = securityTokenRequestsPerDay;
            DaysOfStock = daysOfStock;
            PendingApprovalRequests = pendingApprovalRequests;
            PendingAssignmentRequests = pendingAssignmentRequests;
            OnboardingMethods = onboardingMethods;
            ActivityBuckets = activityBuckets;
            Adoption = adoption;
        }

        [JsonPropertyName("SecurityTokenStock")]
        public List<ShieldIdentityDashboardSecurityTokenStock> SecurityTokenStock { get; set; } = [];

        [JsonPropertyName("Granularity")]
        public DashboardBucketGranularity Granularity { get; set; }

        [JsonPropertyName("OnboardingMethods")]
        public List<AuthMethodCountModel> OnboardingMethods { get; set; } = [];

        [JsonPropertyName("ActivityBuckets")]
        public List<ShieldIdentityDashboardActivityBucket> ActivityBuckets { get; set; } = [];

        [JsonPropertyName("Adoption")]
        public ShieldIdentityDashboardAdoption Adoption { get; set; } = new();

        /// <summary>
        /// Stored as a double, so a fractional rate such as 0.5 requests per day is kept.
        /// </summary>
        [JsonPropertyName("SecurityTokenRequestsPerDay")]
        public double SecurityTokenRequestsPerDay { get; set; }

        /// <summary>
        /// Null when no days-of-stock figure is given, which is kept apart from zero.
        /// </summary>
        [JsonPropertyName("DaysOfStock")]
        public int? DaysOfStock { get; set; }

        [JsonPropertyName("PendingApprovalRequests")]
        public int PendingApprovalRequests { get; set; }

        [JsonPropertyName("PendingAssignmentRequests")]
        public int PendingAssignmentRequests { get; set; }
    }
}
