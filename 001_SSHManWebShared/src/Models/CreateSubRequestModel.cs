namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A request to create a subscription, with its billing details when it is paid.
    /// </summary>
    public class CreateSubRequestModel
    {
        [JsonPropertyName("SubInfo")]
        public AvailableSubscriptionModel SubInfo { get; set; }

        [JsonPropertyName("BillingInfo")]
        public StripeBillingRequest BillingInfo { get; set; }
    }
}
