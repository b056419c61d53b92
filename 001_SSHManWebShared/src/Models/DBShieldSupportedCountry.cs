/*
 * Links a country, by name and code, to a tenant and subscription. The four-argument constructor
 * stores its arguments as given; the parameterless one leaves every property null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBShieldSupportedCountry
    {
        public DBShieldSupportedCountry()
        {
        }

        /// <summary>
        /// No argument is validated or trimmed.
        /// </summary>
        public DBShieldSupportedCountry(string tenantID, string subscriptionID, string countryName, string code)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            CountryName = countryName;
            CountryCode = code;
        }

        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; }

        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; }

        [JsonPropertyName("CountryName")]
        public string CountryName { get; set; }

        [JsonPropertyName("CountryCode")]
        public string CountryCode { get; set; }
    }
}
