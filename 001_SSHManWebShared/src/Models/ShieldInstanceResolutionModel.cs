/*
 * Answers an instance lookup with the matching instance URLs and whether government ID is enabled.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldInstanceResolutionModel
    {
        [JsonConstructor]
        public ShieldInstanceResolutionModel()
        {
        }

        /// <summary>
        /// Keeps the passed list reference rather than copying it. A null argument replaces the
        /// empty default.
        /// </summary>
        public ShieldInstanceResolutionModel(List<string> shieldInstanceUrls, bool governmentIDEnabled)
        {
            ShieldInstanceUrls = shieldInstanceUrls;
            GovernmentIDEnabled = governmentIDEnabled;
        }

        [JsonPropertyName("ShieldInstanceUrls")]
        public List<string> ShieldInstanceUrls { get; set; } = [];

        [JsonPropertyName("GovernmentIDEnabled")]
        public bool GovernmentIDEnabled { get; set; }
    }
}
