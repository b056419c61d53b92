/*
 * Describes a subscription plan for display and validation, built from a local plan record, an
 * Azure plan record, or a bare ID, name and support level. Stored records keep features and prices
 * as JSON text, which the constructors deserialize into lists.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class PlanModel
    {
        [Required]
        [JsonPropertyName("PlanFeatures")]
        public List<string> PlanFeatures { get; set; } = new();

        [Required]
        [JsonPropertyName("PlanPrices")]
        public List<PlanPricesModel> PlanPrices { get; set; } = new();

        [JsonPropertyName("TenantsAllowed")]
        public string TenantsAllowed { get; set; } = string.Empty;

        [JsonPropertyName("IsBilledToCustomer")]
        public bool IsBilledToCustomer { get; set; } = true;

        public PlanModel()
        {

        }

        /// <summary>
        /// Deserializing PlanFeatures and PlanPrices throws JsonException on malformed text and
        /// ArgumentNullException on a null string, and JSON "null" replaces the empty-list defaults
        /// with null. IsBilledInStripe maps to StripePlan and YearlyPlan to Yearly.
        /// </summary>
        public PlanModel(DBLocalPlanModel localPlan)
        {
            PlanID = localPlan.PlanID;
            PlanName = localPlan.PlanName;
            PlanDescription = localPlan.PlanDescription;
            PlanFeatures = JsonSerializer.Deserialize<List<string>>(localPlan.PlanFeatures);
            PlanPrices = JsonSerializer.Deserialize<List<PlanPricesModel>>(localPlan.PlanPrices);
            SupportLevel = localPlan.SupportLevel;
            IsPrivate = localPlan.IsPrivate;
            IsBilledToCustomer = localPlan.IsBilledToCustomer;
            StripePlan = localPlan.IsBilledInStripe;
            Yearly = localPlan.YearlyPlan;
            TenantsAllowed = localPlan.TenantsAllowed;
        }

        /// <summary>
        /// Same mapping as the single-argument constructor, except that the caller's flag replaces
        /// the record's IsBilledToCustomer.
        /// </summary>
        public PlanModel(DBLocalPlanModel localPlan, bool billedToCustomer)
        {
            PlanID = localPlan.PlanID;
            PlanName = localPlan.PlanName;
            PlanDescription = localPlan.PlanDescription;
            PlanFeatures = JsonSerializer.Deserialize<List<string>>(localPlan.PlanFeatures);
            PlanPrices = JsonSerializer.Deserialize<List<PlanPricesModel>>(localPlan.PlanPrices);
            SupportLevel = localPlan.SupportLevel;
            IsPrivate = localPlan.IsPrivate;
            IsBilledToCustomer = billedToCustomer;
            StripePlan = localPlan.IsBilledInStripe;
            Yearly = localPlan.YearlyPlan;
            TenantsAllowed = localPlan.TenantsAllowed;
        }

        /// <summary>
        /// Only the ID, name, description, features, prices and support level come from the Azure
        /// record; IsBilledToCustomer stays true, TenantsAllowed empty, and IsPrivate, Yearly and
        /// StripePlan false.
        /// </summary>
        public PlanModel(DBAzurePlan azurePlan)
        {
            PlanID = azurePlan.PlanID;
            PlanName = azurePlan.PlanName;
            PlanDescription = azurePlan.PlanDescription;
            PlanFeatures = JsonSerializer.Deserialize<List<string>>(azurePlan.PlanFeatures);
            PlanPrices = JsonSerializer.Deserialize<List<PlanPricesModel>>(azurePlan.PlanPrices);
            SupportLevel = azurePlan.SupportLevel;
        }

        /// <summary>
        /// Features and prices keep their empty-list defaults and the description is empty, so the
        /// data-annotation checks on these members pass.
        /// </summary>
        public PlanModel(string planID, string planName, int supportLevel)
        {
            PlanID = planID;
            PlanName = planName;
            PlanDescription = string.Empty;
            SupportLevel = supportLevel;
        }


        /// <summary>
        /// PlanID, PlanName and PlanDescription have no initializer, so an instance from the
        /// parameterless constructor holds null in them and fails [Required] validation until they
        /// are set.
        /// </summary>
        [Required]
        [JsonPropertyName("PlanID")]
        public string PlanID { get; set; }

        [Required]
        [JsonPropertyName("PlanName")]
        public string PlanName { get; set; }

        [Required]
        [JsonPropertyName("PlanDescription")]
        public string PlanDescription { get; set; }

        [JsonPropertyName("SupportLevel")]
        public int SupportLevel { get; set; }

        [JsonPropertyName("IsPrivate")]
        public bool IsPrivate { get; set; }

        [JsonPropertyName("Yearly")]
        public bool Yearly { get; set; }

        [JsonPropertyName("StripePlan")]
        public bool StripePlan { get; set; }


    }
}
