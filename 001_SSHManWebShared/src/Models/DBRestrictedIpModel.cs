/*
 * Ties one IP address to a policy within a tenant and subscription.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBRestrictedIpModel
    {
        /// <summary>
        /// This is the only constructor, so an instance needs all four values to be supplied.
        /// </summary>
        public DBRestrictedIpModel(string tenantID, string subscriptionID, string iP, string policy)
        {
            this.TenantID = tenantID;
            this.SubscriptionID = subscriptionID;
            this.IP = iP;
            this.Policy = policy;
        }

        [JsonPropertyName("Policy")]
        public string Policy { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("IP")]
        public string IP { get; set; }
    }
}
