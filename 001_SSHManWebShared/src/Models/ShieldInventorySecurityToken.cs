/*
 * Wraps an already built client token view with the assignment alias and domain ending read from
 * the stored token, for inventory listings.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldInventorySecurityToken
    {
        [JsonConstructor]
        public ShieldInventorySecurityToken() { }

        /// <summary>
        /// Both arguments must be non-null. The caller builds the nested token view separately, and
        /// nothing here checks that both arguments describe the same token.
        /// </summary>
        public ShieldInventorySecurityToken(
            DBShieldSecurityToken dbSecurityToken,
            ShieldIdentitySecurityToken securityToken)
        {
            ArgumentNullException.ThrowIfNull(dbSecurityToken);
            ArgumentNullException.ThrowIfNull(securityToken);

            AssignedAlias = dbSecurityToken.AssignedAlias;
            AssignedDomainEnding = dbSecurityToken.AssignedDomainEnding;
            SecurityToken = securityToken;
        }

        [JsonPropertyName("AssignedAlias")]
        public string AssignedAlias { get; set; } = string.Empty;

        [JsonPropertyName("AssignedDomainEnding")]
        public string AssignedDomainEnding { get; set; } = string.Empty;

        [JsonPropertyName("SecurityToken")]
        public ShieldIdentitySecurityToken SecurityToken { get; set; } = new();
    }
}
