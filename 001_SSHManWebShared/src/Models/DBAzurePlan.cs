using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Original Azure Plan Object recived from MarketPlace
    /// Azure does not provider documentation on the model. Please see Example Subscription Model.md
    /// </summary>
    
    public class DBAzurePlan
    {
        /// <summary>
        /// Required. Id of the plan created when publishing this offer
        /// Should match ID under Plan tab of Offer
        /// </summary>
        [Required]
        public string PlanID { get; set; }

        /// <summary>
        /// Plan Description
        /// </summary>
        public string PlanName { get; set; }

        /// <summary>
        /// Subject Name
        /// </summary>
        public string ServiceSubjectName { get; set; }

        /// <summary>
        /// Detailed Description of the Plan
        /// </summary>
        public string PlanDescription { get; set; }

        /// <summary>
        /// Json serialized list of features offered by plan
        /// </summary>
        public string PlanFeatures { get; set; }

        /// <summary>
        /// Json serialized list of prices offered
        /// </summary>
        public string PlanPrices { get; set; }

        /// <summary>
        /// Support Level - 1 - Community, 2- Standard, 3-Premium
        /// </summary>
        public int SupportLevel { get; set; }

        /// <summary>
        /// True if plan is private, false if public
        /// </summary>
        public bool IsPrivate { get; set; }

        /// <summary>
        /// if plan is private, semi colon seperated tenant ids that can use this plan
        /// </summary>
        public string TenantsAllowed { get; set; } = string.Empty;


        /// <summary>
        /// True if plan is a yearly plan, false if it is monthly plan
        /// </summary>
        public bool Yearly { get; set; }

        /// <summary>
        /// Create default object
        /// </summary>
        public DBAzurePlan()
        {

        }

        /// <summary>
        /// Create object based on Marketplace data
        /// </summary>
        /// <param name="azurePlan"></param>
        /// <param name="serviceSubjectName"></param>
        public DBAzurePlan(PlanModel azurePlan, string serviceSubjectName )
        {
            // Trim is called on the id, name and description, so any of them being null throws
            // here; TenantsAllowed is copied as given.
            PlanID = azurePlan.PlanID.Trim();
            PlanName = azurePlan.PlanName.Trim();
            PlanDescription = azurePlan.PlanDescription.Trim();
            // Features and prices are stored as JSON text, so readers must deserialize them back
            // into the plan model's types.
            PlanFeatures = System.Text.Json.JsonSerializer.Serialize(azurePlan.PlanFeatures);
            PlanPrices = System.Text.Json.JsonSerializer.Serialize(azurePlan.PlanPrices);
            // Yearly is never set here and keeps its default of false, which marks the plan as
            // monthly.
            SupportLevel = azurePlan.SupportLevel;
            IsPrivate = azurePlan.IsPrivate;
            TenantsAllowed = azurePlan.TenantsAllowed;
            ServiceSubjectName = serviceSubjectName;
        }

    }
}
