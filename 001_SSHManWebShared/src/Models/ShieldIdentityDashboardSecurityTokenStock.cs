/*
 * Describes the stock of one security token type: spare and in-use counts, plus an optional
 * requested count and days of stock.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityDashboardSecurityTokenStock
    {
        [JsonConstructor]
        public ShieldIdentityDashboardSecurityTokenStock() { }

        /// <summary>
        /// Leaves Requested at 0 and DaysOfStock null.
        /// </summary>
        public ShieldIdentityDashboardSecurityTokenStock(
            string securityTokenType,
            int spare,
            int inUse)
        {
            SecurityTokenType = securityTokenType;
            Spare = spare;
            InUse = inUse;
        }

        /// <summary>
        /// Chains to the three-argument constructor, then adds the requested count and days of
        /// stock. For example, ("X", 4, 10, 2, null) gives Spare 4, InUse 10, Requested 2 and no
        /// days figure.
        /// </summary>
        public ShieldIdentityDashboardSecurityTokenStock(
            string securityTokenType,
            int spare,
            int inUse,
            int requested,
            int? daysOfStock) : this(securityTokenType, spare, inUse)
        {
            Requested = requested;
            DaysOfStock = daysOfStock;
        }

        [JsonPropertyName("SecurityTokenType")]
        public string SecurityTokenType { get; set; } = string.Empty;

        [JsonPropertyName("Spare")]
        public int Spare { get; set; }

        [JsonPropertyName("InUse")]
        public int InUse { get; set; }

        [JsonPropertyName("Requested")]
        public int Requested { get; set; }

        [JsonPropertyName("DaysOfStock")]
        public int? DaysOfStock { get; set; }
    }
}
