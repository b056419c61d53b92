using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Used to handle subscriptions that are
/// either retrying payment or are in a non active state
/// and the date has expired or is about to expire
/// Subscription could be not payed 
/// for some reason and go into a suspended state
/// we check the status of the subscription and if the status is not correct
/// we register it in this table so it can be either warned, or blocked later for
/// security of payment non-payment
/// </summary>
public class DBShieldPaymentFailure
{
    /// <summary>
    /// The tenantID of the source of the subscription
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;
    /// <summary>
    /// The DBDeployedSubscriptionCyretroEZCA subscription ID
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionID { get; set; } = string.Empty;
    /// <summary>
    /// The subscription name of the azure subscription in question
    /// </summary>
    [JsonPropertyName("SubscriptionName")]
    public string SubscriptionName { get; set; } = string.Empty;
    /// <summary>
    /// The date the record was created
    /// </summary>
    [JsonPropertyName("CreateDate")]
    public DateTimeOffset CreateDate { get; set; }
    /// <summary>
    /// The date the subscription shall be blocked from
    /// all functional use and a block alert shall be sent to customer
    /// this date is the date 10 days past failure
    /// </summary>
    [JsonPropertyName("BlockDate")]
    public DateTimeOffset BlockDate { get; set; }
    /// <summary>
    /// The date the subscription shall be deleted and 
    /// a console network/EZCA agents will be requested to unprovision services
    /// and all components associated to the subscription
    /// </summary>
    [JsonPropertyName("DeleteDate")]
    public DateTimeOffset DeleteDate { get; set; }
    /// <summary>
    /// The last date that the customer was notified that the subscriptiuon is blocked or expiring soon
    /// default is null and it is updated then a notification is sent
    /// </summary>
    [JsonPropertyName("LastNotifiedDate")]
    public DateTimeOffset? LastNotifiedDate { get; set; }
    /// <summary>
    /// The string of why the entry and subscription was setup as delinquent
    /// </summary>
    [JsonPropertyName("Reason")]
    public string Reason { get; set; } = string.Empty;
    /// <summary>
    /// Parameterless constructor for deserialization; dates stay at default and LastNotifiedDate
    /// null until set.
    /// </summary>
    public DBShieldPaymentFailure()
    {
        
    }
    /// <summary>
    /// Used to add a payment failure for a specific subscription
    /// </summary>
    /// <param name="subscription"></param>
    /// <param name="failureDate"></param>
    /// <param name="reason"></param>
    public DBShieldPaymentFailure(DBDeployedSubscription subscription, DateTimeOffset failureDate, string reason)
    {
        // Only subscription identity and name are copied; LastNotifiedDate stays null so the first
        // notice is still pending.
        TenantID = subscription.TenantID;
        SubscriptionID = subscription.SubscriptionID;
        SubscriptionName = subscription.SubscriptionName;
        CreateDate = failureDate;
        // Both deadlines are offsets from the failure date, not from now; a failure on day 0
        // blocks on day 10 and deletes on day 60.
        BlockDate = failureDate.AddDays(10);
        DeleteDate = failureDate.AddDays(60);
        Reason = reason;
    }
}
