/*
 * Records one usage entry, a name and usage type tied to a subscription and tenant, with a new
 * GUID string key and a UTC DateAdded set on creation. Both filling constructors set the same
 * fields and start with AddedtoBilling false. One reads subscription, tenant and the billing flag
 * from a tenant-information model; the other takes them as arguments.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBSSHUsageModel
    {
        public DBSSHUsageModel()
        {
        }

        /// <summary>
        /// dBTenantInformation must not be null; its AzureBilling flag becomes IsAzure.
        /// </summary>
        public DBSSHUsageModel(string name, string usageType, DBTenantInformationModel dBTenantInformation)
        {
            SubID = dBTenantInformation.SubscriptionID;
            TenantID = dBTenantInformation.TenantID;
            UsageType = usageType;
            Name = name;
            AddedtoBilling = false;
            IsAzure = dBTenantInformation.AzureBilling;
        }

        public DBSSHUsageModel(string vm, string subID, string tenantID, string usageType, bool isAzureBilling)
        {
            SubID = subID;
            TenantID = tenantID;
            UsageType = usageType;
            Name = vm;
            AddedtoBilling = false;
            IsAzure = isAzureBilling;
        }

        [Key]
        [Required]
        [JsonPropertyName("UsageID")]
        public string UsageID { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// SubID, TenantID, UsageType and Name have no initializer, so the parameterless
        /// constructor leaves them null.
        /// </summary>
        [Required]
        [JsonPropertyName("SubID")]
        public string SubID { get; set; }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("UsageType")]
        public string UsageType { get; set; }

        [Required]
        [JsonPropertyName("Name")]
        public string Name { get; set; }

        [JsonPropertyName("DateAdded")]
        public DateTime DateAdded { get; set; } = DateTime.UtcNow;

        [JsonPropertyName("AddedtoBilling")]
        public bool AddedtoBilling { get; set; }

        [JsonPropertyName("IsAzure")]
        public bool IsAzure { get; set; }
    }
}
