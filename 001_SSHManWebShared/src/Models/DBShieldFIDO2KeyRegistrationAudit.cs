/*
 * Describes one audit record of a FIDO2 key registration, built from a security token plus details
 * about the user and the requester. The three building constructors chain: the six-argument one
 * copies token data and request fields, the seven-argument one adds the user object ID, and the
 * nine-argument one adds the passkey ID and an optional slot attestation certificate as PEM text.
 * Fields a shorter constructor does not set keep their empty-string defaults, and EventID starts
 * as 10.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldFIDO2KeyRegistrationAudit
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SecurityTokenSerialNumber")]
        public string SecurityTokenSerialNumber { get; set; }

        /// <summary>
        /// Set to the current UTC time at creation; deserialization overwrites it with the stored
        /// value when present.
        /// </summary>
        [JsonPropertyName("RequestDate")]
        public DateTimeOffset RequestDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("UserObjectID")]
        public string UserObjectID { get; set; } = string.Empty;

        [JsonPropertyName("RegisteredPasskeyID")]
        public string RegisteredPasskeyID { get; set; } = string.Empty;

        [JsonPropertyName("AuthType")]
        public string AuthType { get; set; }

        [JsonPropertyName("AuthGUID")]
        public string AuthGUID { get; set; }

        [JsonPropertyName("RequesterTenantID")]
        public string RequesterTenantID { get; set; }

        [JsonPropertyName("UserName")]
        public string UserName { get; set; }

        [JsonPropertyName("DomainID")]
        public string DomainID { get; set; }

        [JsonPropertyName("AttestationCert")]
        public string AttestationCert { get; set; } = string.Empty;

        [JsonPropertyName("SlotAttestationCert")]
        public string SlotAttestationCert { get; set; } = string.Empty;

        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 10;

        /// <summary>
        /// Marks this constructor for System.Text.Json; properties without an initializer stay null
        /// when the JSON omits them.
        /// </summary>
        [JsonConstructor]
        public DBShieldFIDO2KeyRegistrationAudit()
        {
        }

        /// <summary>
        /// TenantID, serial number and attestation certificate come from the token, so TenantID is
        /// the token's tenant while RequesterTenantID records the tenant passed in. A null token
        /// throws at the first read.
        /// </summary>
        public DBShieldFIDO2KeyRegistrationAudit(DBShieldSecurityToken securityToken,
                                                 string userName,
                                                 string requesterTenantID,
                                                 string authType,
                                                 string authGUID,
                                                 string domainID)
        {
            TenantID = securityToken.TenantID;
            SecurityTokenSerialNumber = securityToken.SerialNumber;
            UserName = userName;
            RequesterTenantID = requesterTenantID;
            AuthType = authType;
            AuthGUID = authGUID;
            DomainID = domainID;
            AttestationCert = securityToken.AttestationCert;
        }

        /// <summary>
        /// Runs the six-argument constructor first, then sets UserObjectID. Its parameter order
        /// differs from the callee's, with userObjectID after userName, and since every argument is
        /// a string, a swapped argument still compiles.
        /// </summary>
        public DBShieldFIDO2KeyRegistrationAudit(DBShieldSecurityToken securityToken,
                                                 string userName,
                                                 string userObjectID,
                                                 string requesterTenantID,
                                                 string authType,
                                                 string authGUID,
                                                 string domainID)
            : this(securityToken, userName, requesterTenantID, authType, authGUID, domainID)
        {
            UserObjectID = userObjectID;
        }

        /// <summary>
        /// Chains through the seven-argument constructor, so all three bodies run from the shortest
        /// up, and the passkey ID and slot certificate are set last.
        /// </summary>
        public DBShieldFIDO2KeyRegistrationAudit(DBShieldSecurityToken securityToken,
                                                 string userName,
                                                 string userObjectID,
                                                 string registeredPasskeyID,
                                                 string requesterTenantID,
                                                 string authType,
                                                 string authGUID,
                                                 string domainID,
                                                 X509Certificate2 slotAttestation)
            : this(securityToken, userName, userObjectID, requesterTenantID, authType, authGUID, domainID)
        {
            RegisteredPasskeyID = registeredPasskeyID;
            // A null certificate leaves the field empty; otherwise its PEM text, a block starting
            // with "-----BEGIN CERTIFICATE-----", is stored.
            SlotAttestationCert = slotAttestation?.ExportCertificatePem() ?? string.Empty;
        }
    }
}
