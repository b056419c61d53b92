namespace SSHManWeb.Shared.Models
{
	/// <summary>Represents information about an account's domain ending from the perspective of the management server.</summary>
	public class IdentityAdditionalDomainEndingDetails
	{
		#region Properties

		/// <summary>Gets or sets the additional domain ending.</summary>
		/// <value>
		/// The string form of the additional domain ending.
		/// </value>
		[JsonPropertyName("DomainEnding")]
		public string DomainEnding { get; set; } = string.Empty;

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="IdentityAdditionalDomainEndingDetails" /> class.</summary>
		[JsonConstructor]
		public IdentityAdditionalDomainEndingDetails() { }

		/// <summary>Initializes a new instance of the <see cref="IdentityAdditionalDomainEndingDetails" /> class.</summary>
		/// <param name="domainEnding">The additional domain ending.</param>
		public IdentityAdditionalDomainEndingDetails(string domainEnding)
		{
			// Null is rejected, but an empty ending is accepted.
			ArgumentNullException.ThrowIfNull(domainEnding, nameof(domainEnding));

			this.DomainEnding = domainEnding;
		}

		/// <summary>Initializes a new instance of the <see cref="IdentityAdditionalDomainEndingDetails" /> class.</summary>
		/// <param name="source">An instance of <see cref="IdentityAdditionalDomainEndingDetails" /> from which to copy property values.</param>
		public IdentityAdditionalDomainEndingDetails(IdentityAdditionalDomainEndingDetails source)
		{
			ArgumentNullException.ThrowIfNull(source, nameof(source));

			this.DomainEnding = source.DomainEnding;
		}

		/// <summary>Initializes a new instance of the <see cref="IdentityAdditionalDomainEndingDetails" /> class.</summary>
		/// <param name="dbDomainEnding">An instance of <see cref="DBShieldAdditionalDomainEnding" />.</param>
		public IdentityAdditionalDomainEndingDetails(DBShieldAdditionalDomainEnding dbDomainEnding)
		{
			// Throws on a null record; a null DomainEnding inside it is copied through.
			ArgumentNullException.ThrowIfNull(dbDomainEnding, nameof(dbDomainEnding));

			this.DomainEnding = dbDomainEnding.DomainEnding;
		}

		#endregion
	}
}
