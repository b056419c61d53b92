/*
 * Holds the settings used to answer a DNS challenge for a domain: the provider, its tenant and
 * zone, a secret with a flag saying whether that secret is stored encrypted, an optional CNAME
 * delegation, and whether credentials may be reused for subdomains. Each property reads and writes
 * a private backing field under a fixed JSON name. The constructors fill either just the zone
 * identity or every setting at once.
 */
namespace SSHManWeb.Shared.Models
{
	public record DnsChallengeCredentials
	{
		#region Fields

		/// <summary>
		/// Starts as manual, so JSON that omits the provider leaves it manual.
		/// </summary>
		private DnsProviderType _DnsProvider = DnsProviderType.Manual;
		private string _TenantID = string.Empty;
		private string _ZoneID = string.Empty;
		private string _Secret = string.Empty;
		/// <summary>
		/// Only a flag; nothing here encrypts or decrypts Secret.
		/// </summary>
		private bool _SecretEncrypted;
		private DnsDomainDelegation? _CnameDelegation;
		private bool _AllowSubdomainCredentialReuse;

		#endregion

		#region Properties

		[JsonPropertyName("Provider")]
		public DnsProviderType Provider
		{
			get => _DnsProvider;
			set => _DnsProvider = value;
		}

		[JsonPropertyName("TenantId")]
		public string TenantId
		{
			get => _TenantID;
			set => _TenantID = value;
		}

		[JsonPropertyName("ZoneId")]
		public string ZoneId
		{
			get => _ZoneID;
			set => _ZoneID = value;
		}

		[JsonPropertyName("Secret")]
		public string Secret
		{
			get => _Secret;
			set => _Secret = value;
		}

		[JsonPropertyName("SecretEncrypted")]
		public bool SecretEncrypted
		{
			get => _SecretEncrypted;
			set => _SecretEncrypted = value;
		}

		[JsonPropertyName("CnameDelegation")]
		public DnsDomainDelegation CnameDelegation
		{
			get => _CnameDelegation;
			set => _CnameDelegation = value;
		}

		[JsonPropertyName("AllowSubdomainCredentialReuse")]
		public bool AllowSubdomainCredentialReuse
		{
			get => _AllowSubdomainCredentialReuse;
			set => _AllowSubdomainCredentialReuse = value;
		}
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="DnsChallengeCredentials" /> class.</summary>
		public DnsChallengeCredentials() { }

		/// <summary>
		/// Copies only the provider, tenant and zone, so Secret stays empty and no delegation is
		/// set.
		/// </summary>
		public DnsChallengeCredentials(DnsChallengeZoneDetails zoneDetails)
		{
			Provider = zoneDetails.Provider;
			TenantId = zoneDetails.TenantId;
			ZoneId = zoneDetails.ZoneId;
		}

		public DnsChallengeCredentials(DnsProviderType provider, string tenantId, string zoneId, string secret, string domain, string delegationId, string delegationRecordZone, bool allowSubdomainCredentialReuse)
		{
			Provider = provider;
			TenantId = tenantId;
			ZoneId = zoneId;
			Secret = secret;
			AllowSubdomainCredentialReuse = allowSubdomainCredentialReuse;

			// A delegation is built only when delegationId has non-whitespace text; for "  " the
			// domain and record zone are ignored and CnameDelegation stays null.
			if (!String.IsNullOrWhiteSpace(delegationId))
			{
				CnameDelegation = new(domain, delegationId, delegationRecordZone);
			}
		}

		#endregion
	}
}
