namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A user's request for an SSH certificate to an endpoint as a Linux principal.
    /// </summary>
    public class CertAccessRequestModel
    {
        [JsonPropertyName("Endpoint")]
        public string Endpoint { get; set; }

        [JsonPropertyName("LinuxPrincipal")]
        public string LinuxPrincipal { get; set; }

        [JsonPropertyName("CertLength")]
        public int CertLength { get; set; }

        [JsonPropertyName("UserPublicKey")]
        public string UserPublicKey { get; set; }
    }
}
