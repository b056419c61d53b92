/*
 * Records that a certificate serial number was used with a given security token serial number
 * within a tenant, storing the three strings as supplied; the parameterless constructor leaves
 * them null.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldUsedSmartCardCert
    {
        public DBShieldUsedSmartCardCert()
        {
        }

        /// <summary>
        /// No argument is checked, so nulls are stored as given.
        /// </summary>
        public DBShieldUsedSmartCardCert(string tenantID, string certSerial, string securityTokenSerialNumber)
        {
            TenantID = tenantID;
            CertSerialNumber = certSerial;
            SecurityTokenSerialNumber = securityTokenSerialNumber;
        }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("CertSerialNumber")]
        public string CertSerialNumber { get; set; }

        [JsonPropertyName("SecurityTokenSerialNumber")]
        public string SecurityTokenSerialNumber { get; set; }
    }
}
