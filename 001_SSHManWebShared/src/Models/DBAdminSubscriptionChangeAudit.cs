using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model representing service access policies for the 'sshswdbadminsubchangeaudit' or 'eduroamswdbadminsubchangeaudit' service audit Azure Table Storage table. This is issued when a subscription's service tier is changed and the conditions are required to be captured as an audit log.
    /// PartitionKey is the tenant ID (since cover over two subscriptions), the RowKey is the Azure Table Storage index (RowKey).
    /// </summary>
    public class DBAdminSubscriptionChangeAudit
    {
        /// <summary>
        /// The date of the audit log record.
        /// </summary>
        [JsonPropertyName("ChangeDate")]
        public DateTimeOffset ChangeDate { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>
        /// Gets or sets the unique identifier for the tenant.
        /// </summary>
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the unique identifier for the subscription.
        /// </summary>
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;

        /// <summary>
        /// Attempted update action in the audit - will either be Create (a new subscription is created for a new tenant), Modify (plan update), or Purge (subscription and subscription notes removed, with services disabled on the soft-deletion of the tenant.
        /// </summary>
        [JsonPropertyName("Action")]
        public string Action { get; set; } = string.Empty;

        /// <summary>
        /// The previous plan ID (i.e., Starter, Full)
        /// </summary>
        [JsonPropertyName("PreviousPlanID")]
        public string PreviousPlanID { get; set; } = string.Empty;

        /// <summary>
        /// The new, updated, plan ID (i.e., Starter, Full)
        /// </summary>
        [JsonPropertyName("NewPlanID")]
        public string NewPlanID { get; set; } = string.Empty;

        /// <summary>
        /// The stated reason for changing the plan.
        /// </summary>
        [JsonPropertyName("Reason")]
        public string Reason { get; set; } = string.Empty;

        /// <summary>
        /// The name of the person requesting the approval.
        /// </summary>
        [JsonPropertyName("ChangedBy")]
        public string ChangedBy { get; set; } = string.Empty;

        /// <summary>
        /// The user ID (object ID from the subject identity claim in the HTTP_X_MS-CLIENT_PRINCIPAL_ID header) of the person requesting the approval.
        /// </summary>
        [JsonPropertyName("ChangedByID")]
        public string ChangedByID { get; set; } = string.Empty;

        /// <summary>
        /// Service support plan associated with the subscription - 0 = Essential, 1 = Premiere, 2 = Enterprise
        /// </summary>
        [JsonPropertyName("SupportPlan")]
        public int? SupportPlan { get; set; }

        /// <summary>
        /// Subscription expiry date prior to the update
        /// </summary>
        [JsonPropertyName("PreviousExpiryDate")]
        public DateTimeOffset? PreviousExpiryDate { get; set; }

        /// <summary>
        /// Subscription expiry date post the update
        /// </summary>
        [JsonPropertyName("NewExpiryDate")]
        public DateTimeOffset? NewExpiryDate { get; set; }


        /// <summary>
        /// Initialises a new empty policy
        /// </summary>
        public DBAdminSubscriptionChangeAudit()
        {

        }


        /// <summary>
        /// Constructor that initialises the properties from an existing subscription model, a payload with the new plan ID and a UserInfoFromClaimsModel containing the approver, and auditing information.
        /// Used when a subscription plan is being modified but there is not an update to the expiry date or the soft-delete/purging of a subscription.
        /// </summary>
        /// <param name="subscription">The body from an existing subscription model.</param>
        /// <param name="newPlanID">The new plan ID.</param>
        /// <param name="supportPlan">The Service Support Plan to be associated with the subscription.</param>
        /// <param name="changedBy">The user information from the HTTP_X_MS-CLIENT_PRINCIPAL claim, representing the approver of the change, as well as the subscription's service administrator on a like-for-like basis.</param>
        /// <param name="action">The update action carried out by the portal.</param>
        /// <param name="reason">The stated reason for the update.</param>
        public DBAdminSubscriptionChangeAudit(DBDeployedSubscription subscription, string newPlanID, int? supportPlan, UserInfoFromClaimsModel changedBy, string action, string reason)
        {
            // PreviousPlanID is read from the subscription as it stands now, so this constructor
            // must run before the subscription's plan is updated, or both plan IDs will show the
            // new plan.
            TenantID = subscription.TenantID;
            SubscriptionID = subscription.SubscriptionID;
            PreviousPlanID = subscription.PlanID;
            NewPlanID = newPlanID;
            // The expiry date fields stay null here, which is how the record shows the expiry date
            // did not change.
            SupportPlan = supportPlan;
            ChangedBy = changedBy.UserName;
            ChangedByID = changedBy.UserGuid;
            Action = action;
            Reason = reason;
        }

        /// <summary>
        /// Constructor that initialises the properties from an existing subscription model and a UserInfoFromClaimsModel containing the approver, and auditing information.
        /// Used when a subscription plan expiry date is being modified but there is not an update to the plan itself.
        /// </summary>
        /// <param name="subscription">The body from an existing subscription model.</param>
        /// <param name="changedBy">The user information from the HTTP_X_MS-CLIENT_PRINCIPAL claim, representing the approver of the change, as well as the subscription's service administrator on a like-for-like basis.</param>
        /// <param name="action">The update action carried out by the portal.</param>
        /// <param name="reason">The stated reason for the update.</param>
        /// <param name="previousExpiryDate">Previous expiry date before any update</param>
        /// <param name="newExpiryDate">New subscription expiry date applicable to the updated plan</param>
        public DBAdminSubscriptionChangeAudit(DBDeployedSubscription subscription, UserInfoFromClaimsModel changedBy, string action, string reason, DateTimeOffset? previousExpiryDate, DateTimeOffset? newExpiryDate)
        {
            // PreviousPlanID and NewPlanID take the same value here, which is how the record shows
            // that only the expiry date changed.
            TenantID = subscription.TenantID;
            SubscriptionID = subscription.SubscriptionID;
            PreviousPlanID = subscription.PlanID;
            NewPlanID = subscription.PlanID;
            // Both expiry dates come from the caller rather than from the subscription, so the
            // caller decides which snapshot counts as previous and which as new.
            PreviousExpiryDate = previousExpiryDate;
            NewExpiryDate = newExpiryDate;
            ChangedBy = changedBy.UserName;
            ChangedByID = changedBy.UserGuid;
            Action = action;
            Reason = reason;
        }

        /// <summary>
        /// Constructor that initialises the properties from an existing subsciption trial model, the expiry date prior to an update and a UserInfoFromClaimsModel containing the approver, and auditing information.
        /// Used when a free trial subscription's expiry date is modified.
        /// </summary>
        public DBAdminSubscriptionChangeAudit(DBServiceTrialSubscription trial, DateTimeOffset previousExpiryDate, UserInfoFromClaimsModel changedBy, string action, string reason)
        {
            // The plan is fixed as "freeTrial" on both sides, because trial subscriptions carry no
            // plan ID of their own.
            TenantID = trial.TenantID;
            SubscriptionID = trial.SubscriptionID;
            PreviousPlanID = "freeTrial";
            NewPlanID = "freeTrial";
            PreviousExpiryDate = previousExpiryDate;
            // NewExpiryDate is read from the trial object, so it must already hold the updated
            // date when this constructor runs; the previous date is passed in separately for this
            // reason.
            NewExpiryDate = trial.ExpiryDate;
            ChangedBy = changedBy.UserName;
            ChangedByID = changedBy.UserGuid;
            Action = action;
            Reason = reason;
        }

    }
}
