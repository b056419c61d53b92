namespace SSHManWeb.Shared.Models
{
	/// <summary>
	/// All three properties start null under the parameterless constructor; nothing here checks the
	/// constructor arguments.
	/// </summary>
	public class EmailInformationModel
	{
		#region Properties

		[JsonPropertyName("FirstName")]
		public string FirstName { get; set; }

		[JsonPropertyName("Email")]
		public string Email { get; set; }

		[JsonPropertyName("TenantID")]
		public string TenantID { get; set; }

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="EmailInformationModel" /> class.</summary>
		public EmailInformationModel() { }

		/// <summary>Initializes a new instance of the <see cref="EmailInformationModel" /> class.</summary>
		public EmailInformationModel(String firstName, String email, string tenantID)
		{
			this.FirstName = firstName;
			this.Email = email;
			this.TenantID = tenantID;
		}

		#endregion
	}
}
