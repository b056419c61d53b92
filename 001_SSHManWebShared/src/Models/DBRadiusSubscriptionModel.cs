/*
 * Holds a RADIUS subscription's billing, hosting and lifecycle state, keyed by SubscriptionId. One
 * constructor builds it from a SaaS subscription with a support-type code. Two build it from a
 * sign-up model, one with a hosted location and one with extra billing IDs. Each constructor sets
 * the expiry to 31 days after construction.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBRadiusSubscriptionModel
    {

        [Key]
        [JsonPropertyName("SubscriptionId")]
        public string SubscriptionId { get; set; }

        [JsonPropertyName("TenantId")]
        public string TenantId { get; set; }

        [JsonPropertyName("SubscriptionName")]
        public string SubscriptionName { get; set; }

        [JsonPropertyName("PlanID")]
        public string PlanID { get; set; }

        [JsonPropertyName("StripeSubID")]
        public string StripeSubID { get; set; } = string.Empty;


        [JsonPropertyName("ManagedHosted")]
        public bool ManagedHosted { get; set; }

        [JsonPropertyName("SharedHosting")]
        public bool SharedHosting { get; set; }

        [JsonPropertyName("AzureBilling")]
        public bool AzureBilling { get; set; }

        [JsonPropertyName("HostingSubscriptionID")]
        public string HostingSubscriptionID { get; set; } = "";

        [JsonPropertyName("HostingResourceGroup")]
        public string HostingResourceGroup { get; set; } = "";

        [JsonPropertyName("HostingLocation")]
        public string HostingLocation { get; set; } = "";

        [JsonPropertyName("EndpointUrl")]
        public string EndpointUrl { get; set; } = "";

        [JsonPropertyName("Activated")]
        public bool Activated { get; set; }

        [JsonPropertyName("Deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// The same 31-day window is set again in every constructor, counted from the moment of
        /// construction.
        /// </summary>
        [JsonPropertyName("ExpiryDate")]
        public DateTime ExpiryDate { get; set; } = DateTime.UtcNow.AddDays(31);

        [JsonPropertyName("LatestCertificate")]
        public string LatestCertificate { get; set; } = "";

        [JsonPropertyName("CAID")]
        public string CAID { get; set; } = "";

        [JsonPropertyName("TemplateID")]
        public string TemplateID { get; set; } = "";

        [JsonPropertyName("Deploying")]
        public bool Deploying { get; set; }

        [JsonPropertyName("Ready")]
        public bool Ready { get; set; }

        [JsonPropertyName("Blocked")]
        public bool Blocked { get; set; }

        [JsonPropertyName("BlockedDate")]
        public DateTimeOffset? BlockedDate { get; set; }

        [JsonPropertyName("AllowExpiredCert")]
        public bool AllowExpiredCert { get; set; }

        [JsonPropertyName("CertExpiryDate")]
        public DateTime? CertExpiryDate { get; set; }

        /// <summary>
        /// It is assigned from DateTime.UtcNow, so the implicit conversion gives a zero offset.
        /// </summary>
        [JsonPropertyName("CreateDate")]
        public DateTimeOffset CreateDate { get; set; } = DateTime.UtcNow;

        public DBRadiusSubscriptionModel() { }

        /// <summary>
        /// saaSSub and its purchaser must be non-null.
        /// </summary>
        public DBRadiusSubscriptionModel(SaaSSubSubscription saaSSub, int supportType)
        {
            this.SubscriptionId = saaSSub.id;
            this.TenantId = saaSSub.purchaser.tenantId;
            this.SubscriptionName = saaSSub.name;
            this.PlanID = saaSSub.planId;

            // Codes 0, 1 and 2 map to managed+shared, managed only and neither. Any other code
            // leaves both false, the same as 2.
            switch (supportType)
            {
                case 0:
                    ManagedHosted = true;
                    SharedHosting = true;
                    break;
                case 1:
                    ManagedHosted = true;
                    SharedHosting = false;
                    break;
                case 2:
                    ManagedHosted = false;
                    SharedHosting = false;
                    break;
            }

            this.AzureBilling = true;
            this.ExpiryDate = DateTime.UtcNow.AddDays(31);
        }

        /// <summary>
        /// locationSelected must be non-null, because HostingLocation is read from it. The
        /// subscription starts activated and ready, not deploying.
        /// </summary>
        public DBRadiusSubscriptionModel(SignUpSubscriptionModel saaSSub, DBHostedLocation locationSelected)
        {
            this.SubscriptionId = saaSSub.SubscriptionId;
            this.TenantId = saaSSub.TenantId;
            this.SubscriptionName = saaSSub.SubscriptionName;
            this.PlanID = saaSSub.PlanID;
            this.ManagedHosted = saaSSub.ManagedHosted;
            this.SharedHosting = saaSSub.SharedHosting;
            this.AzureBilling = false;
            this.ExpiryDate = DateTime.UtcNow.AddDays(31);
            this.HostingLocation = locationSelected.InstanceLocation;
            this.Activated = true;
            this.Deploying = false;
            this.Ready = true;
        }

        public DBRadiusSubscriptionModel(SignUpSubscriptionModel saaSSub, DBHostedLocation locationSelected, string stripeID, string stripePlanID)
        {
            this.SubscriptionId = saaSSub.SubscriptionId;
            this.TenantId = saaSSub.TenantId;
            this.SubscriptionName = saaSSub.SubscriptionName;
            // Takes the plan from stripePlanID, not from saaSSub.PlanID.
            this.PlanID = stripePlanID;
            this.StripeSubID = stripeID;
            this.ManagedHosted = saaSSub.ManagedHosted;
            this.SharedHosting = saaSSub.SharedHosting;
            this.AzureBilling = false;
            this.ExpiryDate = DateTime.UtcNow.AddDays(31);
            this.HostingLocation = saaSSub.HostingLocation;
            // ?? binds looser than +, so the fallback is the whole concatenation. For example, a
            // null location and HostingURL "acme" give "acme.hosted-service.example". A location
            // with a null InstanceURL also falls back.
            this.EndpointUrl = locationSelected?.InstanceURL ?? saaSSub.HostingURL + ".hosted-service.example";
            // Without a location the row stays not activated; Deploying and Ready stay false in
            // both cases.
            if (locationSelected != null) { this.Activated = true; }
        }
    }
}
