/*
 * Carries an outgoing email's subject, body, recipient, display name and the tenant and
 * subscription it belongs to, serialized under fixed JSON names.
 */
namespace SSHManWeb.Shared.Models
{
	public class EmailModel
	{
		#region Properties

		[JsonPropertyName("EmailBody")]
		public string EmailBody { get; set; }

		[JsonPropertyName("Subject")]
		public string Subject { get; set; }

		/// <summary>
		/// ToEmail, TenantID, SubscriptionID and Name start empty, but EmailBody and Subject stay
		/// null until set.
		/// </summary>
		[JsonPropertyName("ToEmail")]
		public string ToEmail { get; set; } = string.Empty;

		[JsonPropertyName("TenantID")]
		public string TenantID { get; set; } = string.Empty;

		[JsonPropertyName("SubscriptionID")]
		public string SubscriptionID { get; set; } = string.Empty;

		[JsonPropertyName("Name")]
		public string Name { get; set; } = string.Empty;

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="EmailModel" /> class.</summary>
		public EmailModel() { }

		/// <summary>Initializes a new instance of the <see cref="EmailModel" /> class.</summary>
		public EmailModel(string subject, string emailBody, string tenantID, string subscriptionID)
		{
			// This constructor leaves ToEmail and Name empty, so they must be set separately.
			this.Subject = subject;
			this.EmailBody = emailBody;
			this.TenantID = tenantID;
			this.SubscriptionID = subscriptionID;
		}

		#endregion
	}
}
