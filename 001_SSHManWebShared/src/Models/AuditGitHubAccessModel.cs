/*
 * Carries one GitHub SSH certificate request for audit display and export. It is copied from a
 * DBGitHubRequests record or filled by a serializer through the empty constructor.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AuditGitHubAccessModel
    {
        /// <summary>
        /// Defaults to the UTC time the object is created; the copying constructor then overwrites
        /// it with the stored request date.
        /// </summary>
        [JsonPropertyName("RequestDate")]
        public DateTime RequestDate { get; set; } = DateTime.UtcNow;

        public AuditGitHubAccessModel()
        {
        }

        /// <summary>
        /// Copies the stored date and the six other fields straight across; a null argument throws
        /// when its first member is read.
        /// </summary>
        public AuditGitHubAccessModel(DBGitHubRequests dBGitHubRequest)
        {
            TenantId = dBGitHubRequest.TenantId;
            RequestDate = dBGitHubRequest.RequestDate;
            RequestorFriendlyName = dBGitHubRequest.RequestorFriendlyName;
            RequestorOId = dBGitHubRequest.RequestorOId;
            Certificate = dBGitHubRequest.Certificate;
            UserPublicKey = dBGitHubRequest.UserPublicKey;
            CertificateSerialNumber = dBGitHubRequest.CertificateSerialNumber;
        }

        [JsonPropertyName("TenantId")]
        public string TenantId { get; set; }

        [JsonPropertyName("RequestorFriendlyName")]
        public string RequestorFriendlyName { get; set; }

        [JsonPropertyName("RequestorOId")]
        public string RequestorOId { get; set; }

        [JsonPropertyName("Certificate")]
        public string Certificate { get; set; }

        [JsonPropertyName("UserPublicKey")]
        public string UserPublicKey { get; set; }

        [JsonPropertyName("CertificateSerialNumber")]
        public ulong CertificateSerialNumber { get; set; }
    }
 }
