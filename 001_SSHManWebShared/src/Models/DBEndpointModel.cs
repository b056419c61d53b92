namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// An endpoint that a policy grants access to.
    /// </summary>
    public class DBEndpointModel
    {
        [JsonPropertyName("Endpoint")]
        public string Endpoint { get; set; }

        [JsonPropertyName("FQDN")]
        public string FQDN { get; set; }

        [JsonPropertyName("AzureVMName")]
        public string AzureVMName { get; set; }
    }
}
