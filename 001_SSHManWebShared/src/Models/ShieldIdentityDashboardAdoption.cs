/*
 * Summarizes identity adoption for the dashboard. It holds the counts of onboarded and newly
 * onboarded users, the current and previous counts of assigned security tokens, and a series of
 * adoption buckets at the chosen granularity.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

public class ShieldIdentityDashboardAdoption
{
    [JsonPropertyName("Granularity")]
    public ShieldIdentityAdoptionGranularity Granularity { get; set; }   

    [JsonPropertyName("OnboardedUsers")]
    public int OnboardedUsers { get; set; }

    [JsonPropertyName("NewOnboardedUsers")]
    public int NewOnboardedUsers { get; set; }

    [JsonPropertyName("AssignedSecurityTokens")]
    public int AssignedSecurityTokens { get; set; }

    [JsonPropertyName("PreviousAssignedSecurityTokens")]
    public int PreviousAssignedSecurityTokens { get; set; }

    [JsonPropertyName("Buckets")]
    public List<ShieldIdentityDashboardAdoptionBucket> Buckets { get; set; } = new();

    /// <summary>
    /// Deserialization goes through this constructor, so a missing Buckets key leaves the empty
    /// default list.
    /// </summary>
    [JsonConstructor]
    public ShieldIdentityDashboardAdoption() { }

    public ShieldIdentityDashboardAdoption(
        ShieldIdentityAdoptionGranularity granularity,
        int onboardedUsers,
        int newOnboardedUsers,
        int assignedSecurityTokens,
        int previousAssignedSecurityTokens,
        List<ShieldIdentityDashboardAdoptionBucket> buckets)
    {
        // Only the bucket list is checked for null, before any assignment, so Buckets is never
        // null after this constructor; the counts are not validated.
        ArgumentNullException.ThrowIfNull(buckets);
        Granularity = granularity;
        OnboardedUsers = onboardedUsers;
        NewOnboardedUsers = newOnboardedUsers;
        AssignedSecurityTokens = assignedSecurityTokens;
        PreviousAssignedSecurityTokens = previousAssignedSecurityTokens;
        Buckets = buckets;
    }
}
