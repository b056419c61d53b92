/*
 * Summarizes rejections for one user name: how many there were, the last message, the NAS
 * identifier and when the last reject occurred.
 */
namespace SSHManWeb.Shared.Models
{
	public class FailingIdentityModel
	{
		#region Properties

		[JsonPropertyName("UserName")]
		public string UserName { get; set; } = string.Empty;

		/// <summary>
		/// A 64-bit count that defaults to zero.
		/// </summary>
		[JsonPropertyName("Rejects")]
		public Int64 Rejects { get; set; }

		/// <summary>
		/// Last message and NAS identifier may be null, while UserName starts empty.
		/// </summary>
		[JsonPropertyName("LastMessage")]
		public string? LastMessage { get; set; }

		[JsonPropertyName("NasIdentifier")]
		public string? NasIdentifier { get; set; }

		[JsonPropertyName("LastRejectDate")]
		public DateTimeOffset LastRejectDate { get; set; }

		#endregion

		#region Constructors

		public FailingIdentityModel()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="FailingIdentityModel" /> class.</summary>
		public FailingIdentityModel(string userName, Int64 rejects, string? lastMessage, string? nasIdentifier, DateTimeOffset lastRejectDate)
		{
			UserName = userName;
			Rejects = rejects;
			LastMessage = lastMessage;
			NasIdentifier = nasIdentifier;
			LastRejectDate = lastRejectDate;
		}

		#endregion
	}
}
