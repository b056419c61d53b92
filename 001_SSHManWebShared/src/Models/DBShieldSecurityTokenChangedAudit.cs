/*
 * Captures a snapshot of a security token's state when an action changes it, plus who made the
 * change, as a JSON audit entry with a fixed default event ID. The three public constructors all
 * funnel into one private constructor. The claims-based overloads take the user id and name from
 * UserInfoFromClaimsModel, and the overloads without a certificate pass null. The private
 * constructor copies the token's fields, derives Attested from the attestation certificate and
 * turns an optional slot certificate into PEM.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Audit record written when a security token's record state changes.
/// </summary>
public class DBShieldSecurityTokenChangedAudit
{
	[JsonPropertyName("TenantID")]
	public string TenantID { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("AssignedAlias")]
	public string AssignedAlias { get; set; } = string.Empty;

	[JsonPropertyName("AssignedDomainEnding")]
	public string AssignedDomainEnding { get; set; } = string.Empty;

	[JsonPropertyName("Attested")]
	public bool Attested { get; set; }

	[JsonPropertyName("AttestationCert")]
	public string AttestationCert { get; set; } = string.Empty;

	/// <summary>PEM of the slot attestation certificate, if one exists.</summary>
	[JsonPropertyName("SlotAttestationCert")]
	public string SlotAttestationCert { get; set; } = string.Empty;

	[JsonPropertyName("ChangedBy")]
	public string ChangedBy { get; set; } = string.Empty;

	[JsonPropertyName("ChangedByFriendlyName")]
	public string ChangedByFriendlyName { get; set; } = string.Empty;

	[JsonPropertyName("Action")]
	public string Action { get; set; } = string.Empty;

	/// <summary>
	/// Every instance carries event ID 15 unless a caller or the stored JSON sets another value.
	/// </summary>
	[JsonPropertyName("EventID")]
	public int EventID { get; set; } = 15;

	[JsonPropertyName("DateChanged")]
	public DateTimeOffset DateChanged { get; set; } = DateTimeOffset.UtcNow;

	[JsonConstructor]
	public DBShieldSecurityTokenChangedAudit()
	{
	}

	public DBShieldSecurityTokenChangedAudit(DBShieldSecurityToken securityToken, UserInfoFromClaimsModel changedBy, string action)
		: this(securityToken, changedBy, action, null)
	{
	}

	/// <summary>
	/// Reads UserGuid and UserName from changedBy, so a null changedBy throws
	/// NullReferenceException before the record is built.
	/// </summary>
	public DBShieldSecurityTokenChangedAudit(DBShieldSecurityToken securityToken, UserInfoFromClaimsModel changedBy, string action, X509Certificate2? slotAttestation)
		: this(securityToken, changedBy.UserGuid, changedBy.UserName, action, slotAttestation)
	{
	}

	public DBShieldSecurityTokenChangedAudit(DBShieldSecurityToken securityToken, string changedBy, string changedByFriendlyName, string action)
		: this(securityToken, changedBy, changedByFriendlyName, action, null)
	{
	}

	private DBShieldSecurityTokenChangedAudit(DBShieldSecurityToken securityToken, string changedBy, string changedByFriendlyName, string action, X509Certificate2? slotAttestation)
	{
		TenantID = securityToken.TenantID;
		SerialNumber = securityToken.SerialNumber;
		SecurityTokenType = securityToken.SecurityTokenType;
		AssignedAlias = securityToken.AssignedAlias;
		// The null-coalescing keeps the audit field non-null even if the token's domain ending was
		// set to null after construction.
		AssignedDomainEnding = securityToken.AssignedDomainEnding ?? string.Empty;
		// Attested is inferred from the stored attestation certificate; a token with an empty or
		// whitespace-only AttestationCert gives Attested false.
		Attested = !string.IsNullOrWhiteSpace(securityToken.AttestationCert);
		AttestationCert = securityToken.AttestationCert;
		SlotAttestationCert = slotAttestation?.ExportCertificatePem() ?? string.Empty;
		ChangedBy = changedBy;
		ChangedByFriendlyName = changedByFriendlyName;
		Action = action;
	}
}
