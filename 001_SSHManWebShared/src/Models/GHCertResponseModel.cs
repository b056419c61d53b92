namespace SSHManWeb.Shared.Models
{
	public class GHCertResponseModel
	{
		#region Properties

		[JsonPropertyName("ExpirationDate")]
		public DateTime ExpirationDate { get; set; } = DateTime.UtcNow;

		[JsonPropertyName("Approved")]
		public bool Approved { get; set; }

		[JsonPropertyName("Cert")]
		public string? Cert { get; set; }

		[JsonPropertyName("UserName")]
		public string? UserName { get; set; }

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="GHCertResponseModel" /> class.</summary>
		public GHCertResponseModel()
		{

		}

		/// <summary>Initializes a new instance of the <see cref="GHCertResponseModel" /> class.</summary>
		public GHCertResponseModel(bool approved)
		{
			this.Approved = approved;
		}

		/// <summary>Initializes a new instance of the <see cref="GHCertResponseModel" /> class.</summary>
		public GHCertResponseModel(APIResultModel result)
		{
			this.Approved = result.Success;
			this.Cert = result.Message;
		}

		#endregion
	}
}
