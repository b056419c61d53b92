/*
 * Describes one plan price: an identifier, a USD amount, a description and a metered flag that
 * defaults to true. The int constructor sets only the amount, widened to decimal, and the
 * description.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class PlanPricesModel
    {
        [JsonPropertyName("Identifier")]
        public string Identifier { get; set; } = string.Empty;

        [JsonPropertyName("Metered")]
        public bool Metered { get; set; } = true;

        public PlanPricesModel()
        {

        }

        public PlanPricesModel(int priceInUSD, string description)
        {
            PriceInUSD = priceInUSD;
            Description = description;
        }

        [JsonPropertyName("PriceInUSD")]
        public decimal PriceInUSD { get; set; }

        [JsonPropertyName("Description")]
        public string Description { get; set; }
    }
}
