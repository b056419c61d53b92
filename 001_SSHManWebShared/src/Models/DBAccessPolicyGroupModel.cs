/*
 * Links an access policy to a group within a tenant. JSON key names are fixed by attribute so they
 * do not depend on serializer naming settings.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBAccessPolicyGroupModel
    {
        /// <summary>
        /// Init-only, so an object initializer or the deserializer can set TenantID, but later code
        /// cannot change it.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; init; }
        [JsonPropertyName("PolicyID")]
        public string PolicyID { get; set; }
        [JsonPropertyName("AccessPolicyID")]
        public string AccessPolicyID { get; set; }
        [JsonPropertyName("GroupID")]
        public string GroupID { get; set; }

        public DBAccessPolicyGroupModel()
        {
        }
    }
}
