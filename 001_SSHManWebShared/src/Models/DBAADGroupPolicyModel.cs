/*
 * Stores one group-based certificate policy row, tying it to a subscription, a notification email,
 * a CA public key and a certificate type. AADGroupPolicyModel extends it with the viewer's
 * ownership flag.
 */
namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A group-based SSH certificate policy as stored.
    /// </summary>
    public class DBAADGroupPolicyModel
    {
        /// <summary>
        /// Key marks PolicyId as the primary key, so each stored policy needs a distinct ID.
        /// </summary>
        [Key]
        [JsonPropertyName("PolicyId")]
        public string PolicyId { get; set; }

        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("NotificationEmail")]
        public string NotificationEmail { get; set; }

        [JsonPropertyName("CAPublicKey")]
        public string CAPublicKey { get; set; }

        [JsonPropertyName("CertificateType")]
        public string CertificateType { get; set; }
    }
}
