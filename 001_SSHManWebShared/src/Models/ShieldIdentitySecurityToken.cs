/*
 * Projects a stored security token into the view sent to clients, together with its certificates,
 * a pending-unblock flag and a request date supplied by the caller. Several fields are derived
 * rather than copied. The setup flags come from whether key or credential material is present, and
 * escrow status comes from the token's own check.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentitySecurityToken
    {
        [JsonConstructor]
        public ShieldIdentitySecurityToken() { }

        /// <summary>
        /// Throws on a null token or a null certificate list. The pending flag and the request date
        /// come from the caller, not from the token row.
        /// </summary>
        public ShieldIdentitySecurityToken(DBShieldSecurityToken securityToken,
            List<ShieldIdentityCertificate> certificates,
            bool unblockRequestPending,
            DateTimeOffset? dateRequested)
        {
            ArgumentNullException.ThrowIfNull(securityToken);
            ArgumentNullException.ThrowIfNull(certificates);

            SerialNumber = securityToken.SerialNumber;
            SecurityTokenType = securityToken.SecurityTokenType;
            IsNew = securityToken.IsNew;
            // Only the presence of a non-blank management key is exposed, never its value. A blank
            // or whitespace key counts as not set.
            SmartCardSet = !string.IsNullOrWhiteSpace(securityToken.ManagementKey);
            // Fido2Set is true only for a non-blank credential. Fido2UserName copies that same
            // field verbatim, blanks included.
            Fido2Set = !string.IsNullOrWhiteSpace(securityToken.FIDOCred);
            Fido2UserName = securityToken.FIDOCred;
            PukEscrowed = securityToken.HasEscrowedPuk();
            Fido2PinIsPuk = securityToken.Fido2PinIsPuk;
            UserUnblockAuthorized = securityToken.UserUnblockAuthorized;
            UnblockRequestPending = unblockRequestPending;
            Certificates = certificates;
            DateRequested = dateRequested;
        }

        [JsonPropertyName("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;

        [JsonPropertyName("SecurityTokenType")]
        public string SecurityTokenType { get; set; } = string.Empty;

        [JsonPropertyName("IsNew")]
        public bool IsNew { get; set; }

        [JsonPropertyName("SmartCardSet")]
        public bool SmartCardSet { get; set; }

        [JsonPropertyName("Fido2Set")]
        public bool Fido2Set { get; set; }

        [JsonPropertyName("Fido2UserName")]
        public string Fido2UserName { get; set; } = string.Empty;

        [JsonPropertyName("PukEscrowed")]
        public bool PukEscrowed { get; set; }

        [JsonPropertyName("Fido2PinIsPuk")]
        public bool Fido2PinIsPuk { get; set; }

        [JsonPropertyName("UserUnblockAuthorized")]
        public bool UserUnblockAuthorized { get; set; }

        [JsonPropertyName("UnblockRequestPending")]
        public bool UnblockRequestPending { get; set; }

        [JsonPropertyName("DateRequested")]
        public DateTimeOffset? DateRequested { get; set; }

        [JsonPropertyName("Certificates")]
        public List<ShieldIdentityCertificate> Certificates { get; set; } = [];
    }
}
