/*
 * One time bin of the adoption series, holding counts of onboarded users and assigned security
 * tokens for that bin; it is built empty for deserialization or from all three values.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

public class ShieldIdentityDashboardAdoptionBucket
{
    [JsonPropertyName("TimeBin")]
    public DateTimeOffset TimeBin { get; set; }

    [JsonPropertyName("OnboardedUsers")]
    public int OnboardedUsers { get; set; }

    [JsonPropertyName("AssignedSecurityTokens")]
    public int AssignedSecurityTokens { get; set; }

    [JsonConstructor]
    public ShieldIdentityDashboardAdoptionBucket() { }

    public ShieldIdentityDashboardAdoptionBucket(DateTimeOffset timeBin, int onboardedUsers, int assignedSecurityTokens)
    {
        TimeBin = timeBin;
        OnboardedUsers = onboardedUsers;
        AssignedSecurityTokens = assignedSecurityTokens;
    }
}
