/*
 * Describes a CNAME delegation for a domain: the domain itself, a delegation ID and the zone
 * holding the delegated record. Fields start as empty strings and are exposed under fixed JSON
 * names; DnsChallengeCredentials creates one only when a delegation ID is present.
 */
namespace SSHManWeb.Shared.Models
{
	public record DnsDomainDelegation
	{
		#region Fields

		private string _Domain = string.Empty;
		private string _DelegationID = string.Empty;
		private string _DelegationRecordZone = string.Empty;

		#endregion

		#region Properties

		[JsonPropertyName("Domain")]
		public string Domain
		{
			get => _Domain;
			set => _Domain = value;
		}

		[JsonPropertyName("DelegationId")]
		public string DelegationId
		{
			get => _DelegationID;
			set => _DelegationID = value;
		}

		[JsonPropertyName("DelegationRecordZone")]
		public string DelegationRecordZone
		{
			get => _DelegationRecordZone;
			set => _DelegationRecordZone = value;
		}
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="DnsDomainDelegation" /> class.</summary>
		public DnsDomainDelegation() { }

		/// <summary>
		/// Stores the values as given, with no null or empty checks.
		/// </summary>
		public DnsDomainDelegation(string domain, string delegationId, string delegationRecordZone)
		{
			Domain = domain;
			DelegationId = delegationId;
			DelegationRecordZone = delegationRecordZone;
		}

		#endregion
	}
}
