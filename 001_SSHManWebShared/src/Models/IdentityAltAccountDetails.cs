namespace SSHManWeb.Shared.Models
{
	/// <summary>Represents information about an identity's alt account from the perspective of the management server.</summary>
	public class IdentityAltAccountDetails
	{
		#region Properties

		/// <summary>Gets or sets the identity's alt account's ID.</summary>
		/// <value>
		/// The string form of the alt account ID, as a GUID.
		/// </value>
		[JsonPropertyName("AltDomainID")]
		public string AltDomainID { get; set; } = Guid.NewGuid().ToString();

		/// <summary>Gets or sets the nickname.</summary>
		/// <value>
		/// The nickname.
		/// </value>
		[JsonPropertyName("Nickname")]
		public string Nickname { get; set; } = string.Empty;

		/// <summary>Gets or sets the alias prefix, if any.</summary>
		/// <value>
		/// The alias prefix, or an empty string, if none.
		/// </value>
		[JsonPropertyName("AliasPrefix")]
		public string AliasPrefix { get; set; } = string.Empty;

		/// <summary>Gets or sets the alias suffix, if any.</summary>
		/// <value>
		/// The alias suffix, or an empty string, if none.
		/// </value>
		[JsonPropertyName("AliasSuffix")]
		public string AliasSuffix { get; set; } = string.Empty;

		/// <summary>Gets or sets the primary account's domain ending.</summary>
		/// <value>
		/// The primary account's domain ending.
		/// </value>
		[JsonPropertyName("PrimaryDomainEnding")]
		public string PrimaryDomainEnding { get; set; } = string.Empty;

		/// <summary>Gets or sets the alt account's domain ending.</summary>
		/// <value>
		/// The alt account's domain ending.
		/// </value>
		[JsonPropertyName("AltAccountDomainEnding")]
		public string AltAccountDomainEnding { get; set; } = string.Empty;

		[JsonPropertyName("MainAccountCanEnrollAltAccount")]
		public bool MainAccountCanEnrollAltAccount { get; set; }

		/// <summary>
		/// Defaults differ: the main account may not enrol the alt account unless enabled, while
		/// the reverse and the key types default to allowed.
		/// </summary>
		[JsonPropertyName("AltAccountCanEnrollMainAccount")]
		public bool AltAccountCanEnrollMainAccount { get; set; } = true;

		[JsonPropertyName("GovID")]
		public bool GovID { get; set; }

		[JsonPropertyName("MFAExistingDomain")]
		public bool MFAExistingDomain { get; set; } = true;

		[JsonPropertyName("SmartCardEnabled")]
		public bool SmartCardEnabled { get; set; } = true;

		[JsonPropertyName("FIDO2KeyEnabled")]
		public bool FIDO2KeyEnabled { get; set; } = true;

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="IdentityAltAccountDetails" /> class.</summary>
		[JsonConstructor]
		public IdentityAltAccountDetails() { }

		/// <summary>Initializes a new instance of the <see cref="IdentityAltAccountDetails" /> class.</summary>
		/// <param name="dbAltAccount">The data used to populate the instance.</param>
		public IdentityAltAccountDetails(DBShieldAltAccount dbAltAccount)
		{
			this.AltDomainID = dbAltAccount.AltDomainID;
			this.Nickname = dbAltAccount.Nickname;
			this.AliasPrefix = dbAltAccount.AliasPrefix;
			this.AliasSuffix = dbAltAccount.AliasSuffix;
			this.PrimaryDomainEnding = dbAltAccount.PrimaryDomainEnding;
			this.AltAccountDomainEnding = dbAltAccount.AltAccountDomainEnding;
			this.MainAccountCanEnrollAltAccount = dbAltAccount.MainAccountCanEnrollAltAccount;
			this.AltAccountCanEnrollMainAccount = dbAltAccount.AltAccountCanEnrollMainAccount;
			this.GovID = dbAltAccount.GovID;
			this.MFAExistingDomain = dbAltAccount.MFAExistingDomain;
			this.SmartCardEnabled = dbAltAccount.SmartCardEnabled;
			this.FIDO2KeyEnabled = dbAltAccount.FIDO2KeyEnabled;
		}

		#endregion

		#region Methods

		/// <summary>Determines whether either account's domain ending matches the specified value.</summary>
		/// <param name="domainEnding">The value to match.</param>
		/// <returns>
		/// <see langword="true" /> if the value matches either account's domain ending;
		/// otherwise, <see langword="false" />.
		/// </returns>
		public bool NamesDomainEnding(string domainEnding)
		{
			// Matching ignores case, so "Example.com" matches "example.com"; an empty argument
			// matches an empty ending.
			ArgumentNullException.ThrowIfNull(domainEnding, nameof(domainEnding));

			return string.Equals(this.PrimaryDomainEnding, domainEnding, StringComparison.OrdinalIgnoreCase) ||
				string.Equals(this.AltAccountDomainEnding, domainEnding, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Sets the alias.</summary>
		/// <param name="alias">The alias.</param>
		/// <param name="isSuffix">Determines whether alias is a suffix.</param>
		public void SetAlias(string alias, bool isSuffix)
		{
			ArgumentNullException.ThrowIfNull(alias, nameof(alias));

			// Prefix and suffix are mutually exclusive: setting one always clears the other.
			if (isSuffix)
			{
				this.AliasPrefix = string.Empty;
				this.AliasSuffix = alias;
				return;
			}

			this.AliasPrefix = alias;
			this.AliasSuffix = string.Empty;
		}

		#endregion
	}
}
