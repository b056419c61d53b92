/*
 * Holds a billing customer record keyed by ClientID. It stores the billing name, email and payment
 * method together with the directory user's email, tenant and GUID. The second constructor copies
 * these from a subscription request and takes ClientID from the caller.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBStripeCustomerModel
    {
        public DBStripeCustomerModel()
        {
        }

        /// <summary>
        /// subReq must not be null; values are copied without checks, so a null field in the
        /// request ends up in a property marked Required.
        /// </summary>
        public DBStripeCustomerModel(InternalStripeSubReq subReq, string clientID)
        {
            ClientID = clientID;
            BillingName = subReq.BillingName;
            BillingEmail = subReq.BillingEmail;
            PaymentMethod = subReq.PaymentMethod;
            AADUserEmail = subReq.AADUserEmail;
            AADUserTenant = subReq.AADUserTenant;
            AADUserGuid = subReq.AADUserGuid;
        }

        /// <summary>
        /// The attributes use full namespaces because there are no using directives. Required only
        /// takes effect where validation is run, and the parameterless constructor leaves every
        /// property null.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("ClientID")]
        public string ClientID { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("BillingName")]
        public string BillingName { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("BillingEmail")]
        public string BillingEmail { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("PaymentMethod")]
        public string PaymentMethod { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("AADUserEmail")]
        public string AADUserEmail { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("AADUserTenant")]
        public string AADUserTenant { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.Text.Json.Serialization.JsonPropertyName("AADUserGuid")]
        public string AADUserGuid { get; set; }
    }
}
