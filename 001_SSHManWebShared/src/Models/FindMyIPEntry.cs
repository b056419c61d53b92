using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
	public class FindMyIPEntry
	{
		#region Properties

		[JsonPropertyName("Password")]
		[StringLength(256)]
		public string Password { get; set; } = string.Empty;

		[JsonPropertyName("ExpiryDate")]
		public DateTimeOffset? ExpiryDate { get; set; }

		[JsonPropertyName("Enabled")]
		public bool Enabled { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="FindMyIPEntry" /> class.</summary>
		public FindMyIPEntry(DBFindMyIPEntry dbPolicy)
		{
			this.Password = dbPolicy.Password;
			this.ExpiryDate = dbPolicy.ExpiryDate;
			// A stored entry counts as enabled, while the parameterless constructor leaves it
			// disabled.
			this.Enabled = true;
		}
		public FindMyIPEntry()
			: base()
		{
			this.Enabled = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns true only when enabled and either with no expiry or an expiry later than the
		/// current UTC time; an expiry equal to now counts as ended.
		/// </summary>
		public bool IsDiscovering()
		{
			if (!this.Enabled) return false;

			//Check to see if there's an expiry date
			if (this.ExpiryDate == null) return true; //If no expiry date, then it's always discovering

			//If there is an expiry date, check to see if it's in the future
			return (this.ExpiryDate > DateTimeOffset.UtcNow);
		}

		#endregion
	}
}
