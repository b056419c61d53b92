namespace SSHManWeb.Shared.Models
{
	/// <summary>Represents records in the zone delegated to an alternate DNS provider.</summary>
	public class DnsDelegatedRecord
	{
		#region Properties

		/// <summary>
		/// Read-only after construction; neither argument is checked for null.
		/// </summary>
		public string DelegationId { get; }

		public DnsChallengeZoneDetails Zone { get; }

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="DnsDelegatedRecord" /> class.</summary>
		public DnsDelegatedRecord(string delegationId, DnsChallengeZoneDetails zone)
		{
			DelegationId = delegationId;
			Zone = zone;
		}

		#endregion
	}
}
