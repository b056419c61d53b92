/*
 * Stored form of a plan: the converting constructor flattens a PlanModel into plain columns. It
 * trims the identifying text, stores features and prices as JSON strings, and records the service
 * subject name it was given.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace SSHManWeb.Shared.Models
{
    public class DBLocalPlanModel
    {
        /// <summary>
        /// Init-only, as is ServiceSubjectName, so neither can be reassigned after initialization.
        /// </summary>
        [Required]
        public string PlanID { get; init; }

        public string PlanName { get; set; }

        public string PlanDescription { get; set; }

        public string PlanFeatures { get; set; }

        public string PlanPrices { get; set; }

        public int SupportLevel { get; set; }

        public bool IsPrivate { get; set; }

        public bool IsBilledInStripe { get; set; } = true;

        public bool IsBilledToCustomer { get; set; } = true;

        /// <summary>
        /// Copied as-is from the plan by the converting constructor; empty only when built without
        /// one.
        /// </summary>
        public String TenantsAllowed { get; set; } = String.Empty;

        public bool YearlyPlan { get; set; }

        public string ServiceSubjectName { get; init; }

        public DBLocalPlanModel()
        {
        }

        public DBLocalPlanModel(PlanModel stripePlan, string serviceSubjectName)
        {
            // Trim is called on the ID, name and description, so a null value in any of them
            // throws here.
            PlanID = stripePlan.PlanID.Trim();
            PlanName = stripePlan.PlanName.Trim();
            PlanDescription = stripePlan.PlanDescription.Trim();
            // Features and prices are kept as JSON text rather than separate columns.
            PlanFeatures = JsonSerializer.Serialize(stripePlan.PlanFeatures);
            PlanPrices = JsonSerializer.Serialize(stripePlan.PlanPrices);
            SupportLevel = stripePlan.SupportLevel;
            IsPrivate = stripePlan.IsPrivate;
            TenantsAllowed = stripePlan.TenantsAllowed;
            ServiceSubjectName = serviceSubjectName;
            // Taken from the plan's StripePlan flag; the default of true applies only to the
            // parameterless constructor.
            IsBilledInStripe = stripePlan.StripePlan;
            IsBilledToCustomer = stripePlan.IsBilledToCustomer;
            YearlyPlan = stripePlan.Yearly;
        }
    }
}
