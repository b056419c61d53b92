/*
 * Holds the signed-in user's tenant, object ID, name, first name, email and type as read from
 * token claims. It is filled either by the five-argument constructor or property by property.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// The signed-in user as read from the token's claims.
    /// </summary>
    public class UserInfoFromClaimsModel
    {
        /// <summary>
        /// Public and parameterless, so JSON deserialization can create the object and then set its
        /// properties.
        /// </summary>
        public UserInfoFromClaimsModel() { }

        /// <summary>
        /// Sets everything but FirstName, which stays null unless assigned afterwards.
        /// </summary>
        public UserInfoFromClaimsModel(string tenantId, string userGuid, string userName, string email, string type)
        {
            TenantId = tenantId;
            UserGuid = userGuid;
            UserName = userName;
            Email = email;
            Type = type;
        }

        [JsonPropertyName("TenantId")]
        public string TenantId { get; set; }

        [JsonPropertyName("UserGuid")]
        public string UserGuid { get; set; }

        [JsonPropertyName("UserName")]
        public string UserName { get; set; }

        [JsonPropertyName("FirstName")]
        public string FirstName { get; set; }

        [JsonPropertyName("Email")]
        public string Email { get; set; }

        [JsonPropertyName("Type")]
        public string Type { get; set; }
    }
}
