/*
 * Requests one page of certificates for the CA named by CAID. PageNumber defaults to 0 when not
 * sent, and nothing here bounds it.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldNetworkCertificatesRequestModel
    {
        [JsonPropertyName("CAID")]
        public string CAID { get; set; } = string.Empty;
        [JsonPropertyName("PageNumber")]
        public int PageNumber { get; set; }
        [JsonConstructor]
        public ShieldNetworkCertificatesRequestModel() { }
        public ShieldNetworkCertificatesRequestModel(string caID, int pageNumber)
        {
            CAID = caID;
            PageNumber = pageNumber;
        }
    }
}
