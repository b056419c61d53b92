using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model representing admin requests for the 'sshAdminRequests' Azure Table Storage table as captured through the Revoke/Disable/Enable functionality of the Admin Portal, and sent to the Azure Queue Storage AAD Lookup Queue with a Data Update Payload type for processing by the DataUpdateWorker.  The data will be written first to the database, for the DataUpdateWorker to asynchronously expose to the client AuditLookups.razor page for review. If approved, then at the time of approval the relevant certificate will be revoked, disabled or enabled. The PartitionKey is the subscription ID and the RowKey is the Azure Table Storage index (RowKey).
    /// </summary>
    public class DBAdminRequestModel
    {
        /// <summary>
        /// The date the admin request was made in the Admin Portal. Using current date and time to generate an approx date the request was made - not to be used for timekeeping/auditing.
        /// </summary>
        [JsonPropertyName("DateCreated")]
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// The requester of the admin request, which is the name of the account/user that initiated the request in the portal
        /// </summary>
        [JsonPropertyName("Requester")]
        public string? Requester { get; set; }

        /// <summary>
        /// The certificate that the admin request is for.
        /// </summary>
        [JsonPropertyName("Certificate")]
        public string? Certificate { get; set; }

        /// <summary>
        /// The requested admin action, which can be one of the three options - revoke, disable and enable
        /// </summary>
        [JsonPropertyName("Action")]
        public string? Action { get; set; } // revoke, disable, enable

        /// <summary>
        /// The requested admin action reason, which must be declared by the administrator making the request. This will be used for logging purposes.
        /// </summary>
        [JsonPropertyName("Reason")]
        public string? Reason { get; set; }

        /// <summary>
        /// The Subscription ID of the subscription that the admin request is for.
        /// </summary>
        [JsonPropertyName("SubscriptionId")]
        public string? SubscriptionId { get; set; }

        /// <summary>
        /// The tenant ID of the tenant that the admin request is for.
        /// </summary>
        [JsonPropertyName("TenantId")]
        public string? TenantId { get; set; }

        /// <summary>
        /// Initialises a new empty instance of the DBAdminRequestModel model.
        /// </summary>
        public DBAdminRequestModel()
        {

        }

        /// <summary>
        /// Constructor that initialises the DBAdminRequestModel model that will be used to record admin requests.
        /// </summary>
        /// <param name="subscriptionID">The subscription ID of the subscription the admin request is for.</param>
        /// <param name="tenantID">The Entra ID of the tenant the admin request relates to.</param>
        /// <param name="requester">The requester of the admin request, which will be within the logged-in users name URN as captured by the portal.</param>
        /// <param name="certificate">The certificate associated with the admin request.</param>
        /// <param name="reason">The stated reason for the admin request.</param>
        /// <param name="action">The admin action that is being requested - revoke, disable or enable.</param>
        public DBAdminRequestModel(string subscriptionID, string tenantID, string requester, string certificate, string reason, string action)
        {
            // DateCreated is left at its initializer value, the UTC time at construction.
            SubscriptionId = subscriptionID;
            TenantId = tenantID;
            Requester = requester;
            Certificate = certificate;
            // Action is stored exactly as passed in, with no check that it is revoke, disable or
            // enable.
            Action = action;
            Reason = reason;
        }

    }
}
