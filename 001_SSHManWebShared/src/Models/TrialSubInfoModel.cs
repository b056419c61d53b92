/*
 * Records a trial subscription, keyed by the owner GUID. Its defaults give a fresh subscription
 * ID, a creation time of now in UTC, a 30-day expiry and an active state.
 */
using System.ComponentModel.DataAnnotations;
using System;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// It stores information that can be used to create a trial subscription, or for upgrading a trial subscription to real subscription
    /// </summary>
    public class TrialSubInfoModel
    {
        public string SubscriptionID { get; set; } = Guid.NewGuid().ToString();

        public string TenantID { get; set; }

        public string FriendlyName { get; set; }

        [Key]
        public string OwnerGuid { get; set; }

        public string OwnerMail { get; set; }

        public DateTime CreateDate { get; set; } = DateTime.UtcNow;

        public DateTime ExpiryTime { get; set; } = DateTime.UtcNow.AddDays(30);

        public bool IsActive { get; set; } = true;

        public bool? ActivatedRealSub { get; set; }

        public TrialSubInfoModel()
        {

        }

        /// <summary>
        /// Field initializers run first, so CreateDate, ExpiryTime and IsActive keep their
        /// defaults, while the generated SubscriptionID is replaced by the request's value.
        /// </summary>
        public TrialSubInfoModel(UserInfoFromClaimsModel userClaimInfo, CreateSubRequestModel createSubscriptionReq)
        {
            this.TenantID = userClaimInfo.TenantId;
            this.SubscriptionID = createSubscriptionReq.SubInfo.SubscriptionID;
            this.FriendlyName = createSubscriptionReq.SubInfo.FriendlyName;
            this.OwnerGuid = userClaimInfo.UserGuid;
            // The billing e-mail is used when billing info exists; otherwise the user name from
            // the claims becomes the owner mail.
            if (createSubscriptionReq.BillingInfo != null)
                this.OwnerMail = createSubscriptionReq.BillingInfo.BillingEmail;
            else
                this.OwnerMail = userClaimInfo.UserName;
        }
    }
}
