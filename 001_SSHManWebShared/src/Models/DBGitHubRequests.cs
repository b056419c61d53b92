/*
 * Records one GitHub SSH certificate request: who asked and when, the submitted public key, and
 * the issued certificate with its serial.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A stored GitHub SSH certificate request.
    /// </summary>
    public class DBGitHubRequests
    {
        /// <summary>
        /// No property here carries Key, so nothing in this type marks a unique row.
        /// </summary>
        [JsonPropertyName("TenantId")]
        public string TenantId { get; set; }

        /// <summary>
        /// DateTime carries no offset, unlike the DateTimeOffset dates of other stored rows.
        /// </summary>
        [JsonPropertyName("RequestDate")]
        public DateTime RequestDate { get; set; }

        [JsonPropertyName("RequestorFriendlyName")]
        public string RequestorFriendlyName { get; set; }

        [JsonPropertyName("RequestorOId")]
        public string RequestorOId { get; set; }

        [JsonPropertyName("Certificate")]
        public string Certificate { get; set; }

        [JsonPropertyName("UserPublicKey")]
        public string UserPublicKey { get; set; }

        /// <summary>
        /// ulong covers the full unsigned 64-bit serial range of an SSH certificate.
        /// </summary>
        [JsonPropertyName("CertificateSerialNumber")]
        public ulong CertificateSerialNumber { get; set; }
    }
}
