/*
 * Marks a subscription for deletion, stamping a UTC deadline that lies deleteDays after the moment
 * of construction.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBPendingCancelSub
    {
        public DBPendingCancelSub() { }
        public DBPendingCancelSub(DBTenantInformationModel dBTenant, int deleteDays)
        {
            this.SubID = dBTenant.SubscriptionID;
            this.TenantID = dBTenant.TenantID;
            // A case-sensitive exact match, so only the plan name "freeTrial" counts as a trial.
            this.IsTrial = "freeTrial".Equals(dBTenant.PlanName);
            this.DeleteBy = DateTime.UtcNow.AddDays(deleteDays);
        }

        [Key]
        public string SubID { get; set; }
        public string TenantID { get; set; }
        public bool IsTrial { get; set; }

        public DateTime DeleteBy { get; set; }

    }
}
