namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A hosted instance of the service in one location, with the credentials its deployments use.
    /// </summary>
    public class DBHostedLocation
    {
        [Key]
        [JsonPropertyName("InstanceURL")]
        public string InstanceURL { get; set; }

        [JsonPropertyName("InstanceLocation")]
        public string InstanceLocation { get; set; }

        [JsonPropertyName("InstanceOwnerTenant")]
        public string InstanceOwnerTenant { get; set; }

        [JsonPropertyName("IsShared")]
        public bool IsShared { get; set; }

        [JsonPropertyName("AWSAccessKeyID")]
        public string AWSAccessKeyID { get; set; }

        [JsonPropertyName("AWSSecretAccessKey")]
        public string AWSSecretAccessKey { get; set; }

        [JsonPropertyName("GitHubTesterPassword")]
        public string GitHubTesterPassword { get; set; }
    }
}
