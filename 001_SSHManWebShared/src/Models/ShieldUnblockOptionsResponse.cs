/*
 * Tells a client which unblock paths apply to one security token by combining the token's state,
 * the identity parent's settings, a PIN policy and an authorization flag computed by the caller.
 * Every bool defaults to false, so a deserialized response that lacks a key reports that option as
 * off.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldUnblockOptionsResponse
    {
        [JsonPropertyName("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;

        [JsonPropertyName("PukRecoveryEnabled")]
        public bool PukRecoveryEnabled { get; set; } = false;

        [JsonPropertyName("PukEscrowed")]
        public bool PukEscrowed { get; set; } = false;

        [JsonPropertyName("Fido2PinIsPuk")]
        public bool Fido2PinIsPuk { get; set; } = false;

        /// <summary>
        /// Initialized to a new policy, so a response built by the empty constructor, or
        /// deserialized from JSON without a PinRules key, does not hold null here.
        /// </summary>
        [JsonPropertyName("PinRules")]
        public ShieldPinPolicy PinRules { get; set; } = new();

        [JsonPropertyName("UnblockAuthorized")]
        public bool UnblockAuthorized { get; set; } = false;

        [JsonPropertyName("MfaAuthorizeUnblock")]
        public bool MfaAuthorizeUnblock { get; set; } = false;

        [JsonPropertyName("IdAuthorizeUnblock")]
        public bool IdAuthorizeUnblock { get; set; } = false;

        // Required for deserialization by the client
        [JsonConstructor]
        public ShieldUnblockOptionsResponse()
        {

        }

        // Create response
        public ShieldUnblockOptionsResponse(DBShieldSecurityToken securityToken, DBShieldIdentitySubParent identityParent, ShieldPinPolicy pinRules, bool unblockAuthorized)
        {
            // Map
            SerialNumber = securityToken.SerialNumber;
            PukRecoveryEnabled = identityParent.PUKRecovery;
            // Escrow status comes from the token's HasEscrowedPuk method rather than being copied
            // from a field.
            PukEscrowed = securityToken.HasEscrowedPuk();
            Fido2PinIsPuk = securityToken.Fido2PinIsPuk;
            UnblockAuthorized = unblockAuthorized;
            MfaAuthorizeUnblock = identityParent.MfaAuthorizeUnblock;
            IdAuthorizeUnblock = identityParent.IdAuthorizeUnblock;
            PinRules = pinRules;
        }
    }
}
