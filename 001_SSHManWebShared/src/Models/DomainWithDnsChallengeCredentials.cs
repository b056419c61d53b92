namespace SSHManWeb.Shared.Models
{
	/// <summary>
	/// Domain and DomainID have no defaults, so they stay null when built with the parameterless
	/// constructor or when absent from JSON.
	/// </summary>
	public class DomainWithDnsChallengeCredentials
	{
		#region Properties

		[JsonPropertyName("Domain")]
		public string Domain { get; set; }

		[JsonPropertyName("DomainID")]
		public string DomainID { get; set; }

		/// <summary>
		/// Holds the caller's instance rather than a copy; changes to either are seen by both.
		/// </summary>
		[JsonPropertyName("DnsChallengeCredentials")]
		public DnsChallengeCredentials DnsChallengeCredentials { get; set; }

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="DomainWithDnsChallengeCredentials" /> class.</summary>
		public DomainWithDnsChallengeCredentials() { }

		/// <summary>Initializes a new instance of the <see cref="DomainWithDnsChallengeCredentials" /> class.</summary>
		public DomainWithDnsChallengeCredentials(string domain, string domainID, DnsChallengeCredentials creds)
		{
			this.Domain = domain;
			this.DomainID = domainID;
			this.DnsChallengeCredentials = creds;
		}

		#endregion
	}
}
