/*
 * Stores a plan as flat strings for the database, built empty or from a PlanModel by trimming its
 * text and comma-joining its feature and price lists.
 */
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    public class DBStripePlanModel
    {
        public DBStripePlanModel()
        {

        }

        public DBStripePlanModel(PlanModel stripePlan)
        {
            // Trim is called on each text field, so a null field throws here.
            PlanID = stripePlan.PlanID.Trim();
            PlanName = stripePlan.PlanName.Trim();
            PlanDescription = stripePlan.PlanDescription.Trim();
            PlanFeatures = String.Join(",", stripePlan.PlanFeatures);
            PlanPrices = String.Join(",", stripePlan.PlanPrices);
        }

        [Key]
        [Required]
        public string PlanID { get; set; } = null!;
        public string PlanName { get; set; } = null!;
        public string PlanDescription { get; set; } = null!;
        public string PlanFeatures { get; set; } = null!;
        public string PlanPrices { get; set; } = null!;
        /// <summary>
        /// Not set by the PlanModel constructor, so it stays 0 unless assigned.
        /// </summary>
        public int SupportLevel { get; set; }
    }
}
