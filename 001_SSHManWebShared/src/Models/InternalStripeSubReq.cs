/*
 * Builds the internal subscription request for Stripe billing by merging the client's billing
 * request with the signed-in user's claims. Billing name, billing email and the three user
 * identifiers are trimmed and lower-cased, so input that differs only in case or padding yields
 * the same values. Payment method and price are only trimmed and serialize under the keys
 * paymentMethodId and priceId.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class InternalStripeSubReq
{
    public InternalStripeSubReq() { }

    public InternalStripeSubReq(StripeBillingRequest subReq, UserInfoFromClaimsModel userInfo, bool userUsedFreeTrial, string? product = null, string? gaClientId = null, string? gaSessionId = null)
    {
        // BillingName, BillingEmail, PaymentMethod, Price and the user's UserName, TenantId and
        // UserGuid must be non-null, because Trim is called on each. VatNumber and StripeSubID may
        // be null and then stay null.
        BillingName = subReq.BillingName.Trim().ToLower();
        BillingEmail = subReq.BillingEmail.Trim().ToLower();
        PaymentMethod = subReq.PaymentMethod.Trim();
        Price = subReq.Price.Trim();
        AADUserEmail = userInfo.UserName.Trim().ToLower();
        AADUserTenant = userInfo.TenantId.Trim().ToLower();
        AADUserGuid = userInfo.UserGuid.Trim().ToLower();
        // The flag is inverted: a user who has not used a free trial yet (false) gets FreeTrial
        // true.
        FreeTrial = !userUsedFreeTrial;
        PaidByCustomer = subReq.PaidByCustomer;
        VatNumber = subReq.VatNumber?.Trim();
        Product = product;
        GaClientId = gaClientId;
        GaSessionId = gaSessionId;
        StripeSubID = subReq.StripeSubID?.Trim();
    }

    [JsonPropertyName("BillingName")]
    public string BillingName { get; set; }

    [JsonPropertyName("BillingEmail")]
    public string BillingEmail { get; set; }

    [JsonPropertyName("paymentMethodId")]
    public string PaymentMethod { get; set; }

    [JsonPropertyName("priceId")]
    public string Price { get; set; }

    [JsonPropertyName("AADUserEmail")]
    public string AADUserEmail { get; set; }

    [JsonPropertyName("AADUserTenant")]
    public string AADUserTenant { get; set; }

    [JsonPropertyName("AADUserGuid")]
    public string AADUserGuid { get; set; }

    [JsonPropertyName("FreeTrial")]
    public bool FreeTrial { get; set; }

    [JsonPropertyName("PaidByCustomer")]
    public bool PaidByCustomer { get; set; }

    [JsonPropertyName("VatNumber")]
    public string? VatNumber { get; set; }

    [JsonPropertyName("Product")]
    public string? Product { get; set; }

    [JsonPropertyName("GaClientId")]
    public string? GaClientId { get; set; }

    [JsonPropertyName("GaSessionId")]
    public string? GaSessionId { get; set; }

    [JsonPropertyName("StripeSubID")]
    public string? StripeSubID { get; set; }
}
