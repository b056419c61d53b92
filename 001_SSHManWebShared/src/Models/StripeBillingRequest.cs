/*
 * Carries billing name, email, payment method, price, VAT number and subscription ID for a Stripe
 * billing call, under fixed JSON names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class StripeBillingRequest
{
    [JsonPropertyName("BillingName")]
    public string BillingName { get; set; } = string.Empty;

    [JsonPropertyName("BillingEmail")]
    public string BillingEmail { get; set; } = string.Empty;

    /// <summary>
    /// Serialized as paymentMethodId, not PaymentMethod.
    /// </summary>
    [JsonPropertyName("paymentMethodId")]
    public string PaymentMethod { get; set; } = string.Empty;

    [JsonPropertyName("priceId")]
    public string Price { get; set; } = string.Empty;

    /// <summary>
    /// This flag and PaidByCustomer default to true unless JSON sets them.
    /// </summary>
    [JsonPropertyName("BillingOwner")]
    public bool BillingOwner { get; set; } = true;

    [JsonPropertyName("PaidByCustomer")]
    public bool PaidByCustomer { get; set; } = true;

    [JsonPropertyName("VatNumber")]
    public string VatNumber { get; set; } = string.Empty;

    [JsonPropertyName("StripeSubID")]
    public string StripeSubID { get; set; } = string.Empty;

    public StripeBillingRequest()
    {
    }

    /// <summary>
    /// Copies only name and email from the stored customer. Payment method and VAT number stay
    /// empty, and a null customer throws NullReferenceException.
    /// </summary>
    public StripeBillingRequest(DBStripeCustomerModel dBStripeCustomer, string price, string stripeSubID = "")
    {
        BillingName = dBStripeCustomer.BillingName;
        BillingEmail = dBStripeCustomer.BillingEmail;
        Price = price;
        StripeSubID = stripeSubID;
    }
}
