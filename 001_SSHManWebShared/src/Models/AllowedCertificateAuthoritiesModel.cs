namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A certificate authority whose client certificates a network profile accepts.
    /// </summary>
    public class AllowedCertificateAuthoritiesModel
    {
        [JsonPropertyName("CertificatePEM")]
        public string CertificatePEM { get; set; } = string.Empty;
    }
}
