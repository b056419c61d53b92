/*
 * Pairs a RADIUS policy with the acting user and an action label for event logging;
 * deserialization uses the parameterless constructor, and the other constructor only stores its
 * arguments.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SIEMPolicyEventModel
    {
        [JsonPropertyName("Policy")]
        public RadiusPolicy? Policy { get; set; }

        [JsonPropertyName("User")]
        public UserInfoFromClaimsModel? User { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        public SIEMPolicyEventModel() { }

        public SIEMPolicyEventModel(RadiusPolicy policy, UserInfoFromClaimsModel user, string action)
        {
            Policy = policy;
            User = user;
            Action = action;
        }
    }
}
