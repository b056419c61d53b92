/*
 * Carries the filters for a certificate audit query. A new instance defaults to a window from 90
 * days before to one day after the current UTC time, with Certificate empty and TenantID and CAID
 * unset.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class CertAuditRequestModel
    {
        [JsonPropertyName("Certificate")]
        public string Certificate { get; set; } = string.Empty;

        public CertAuditRequestModel()
        {
            DateFrom = DateTime.UtcNow.AddDays(-90);
            DateTo = DateTime.UtcNow.AddDays(1);
        }

        [JsonPropertyName("DateFrom")]
        public DateTime? DateFrom { get; set; }

        [JsonPropertyName("DateTo")]
        public DateTime? DateTo { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("CAID")]
        public string CAID { get; set; }
    }
}
