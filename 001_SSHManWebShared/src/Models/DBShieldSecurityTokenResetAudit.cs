/*
 * Records a token reset and re-programming as a JSON audit entry with default event ID 8. It notes
 * which parts were reset, whether a management key was registered and a PUK escrowed, and the
 * attestation data. One constructor serves an authenticated reset, where the identity and auth
 * type come from the caller and the registration facts come from
 * ShieldRegisterSecurityTokenCredentialsRequest. The other serves an anonymous reset, where the
 * actor is only the claimed user name and AuthType is fixed. Both copy the tenant, serial and
 * alias from the token record and turn an optional slot certificate into PEM.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Audit record written when a security token is reset and re-programmed.
/// </summary>
public class DBShieldSecurityTokenResetAudit
{
	[JsonPropertyName("TenantID")]
	public string TenantID { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("AssignedAlias")]
	public string AssignedAlias { get; set; } = string.Empty;

	[JsonPropertyName("SmartCardReset")]
	public bool SmartCardReset { get; set; }

	[JsonPropertyName("Fido2Reset")]
	public bool Fido2Reset { get; set; }

	[JsonPropertyName("ManagementKeyRegistered")]
	public bool ManagementKeyRegistered { get; set; }

	[JsonPropertyName("PukEscrowed")]
	public bool PukEscrowed { get; set; }

	[JsonPropertyName("Attested")]
	public bool Attested { get; set; }

	[JsonPropertyName("AttestationCert")]
	public string AttestationCert { get; set; } = string.Empty;

	/// <summary>PEM of the slot attestation certificate, if one exists.</summary>
	[JsonPropertyName("SlotAttestationCert")]
	public string SlotAttestationCert { get; set; } = string.Empty;

	[JsonPropertyName("AuthType")]
	public string AuthType { get; set; } = string.Empty;

	[JsonPropertyName("ResetBy")]
	public string ResetBy { get; set; } = string.Empty;

	[JsonPropertyName("ResetByFriendlyName")]
	public string ResetByFriendlyName { get; set; } = string.Empty;

	[JsonPropertyName("EventID")]
	public int EventID { get; set; } = 8;

	[JsonPropertyName("DateReset")]
	public DateTimeOffset DateReset { get; set; } = DateTimeOffset.UtcNow;

	[JsonConstructor]
	public DBShieldSecurityTokenResetAudit()
	{
	}

	/// <summary>Reset by an authenticated user.</summary>
	public DBShieldSecurityTokenResetAudit(DBShieldSecurityToken securityToken, ShieldRegisterSecurityTokenCredentialsRequest request, string resetBy, string resetByFriendlyName, string authType, bool pukEscrowed, X509Certificate2? slotAttestation)
	{
		TenantID = securityToken.TenantID;
		SerialNumber = securityToken.SerialNumber;
		AssignedAlias = securityToken.AssignedAlias;
		SmartCardReset = request.SmartCardReset;
		Fido2Reset = request.Fido2Reset;
		// ManagementKeyRegistered and Attested come from the request's own checks, not from the
		// token record, so they describe what this reset submitted.
		ManagementKeyRegistered = request.HasManagementKey();
		PukEscrowed = pukEscrowed;
		Attested = request.HasAttestation();
		// Unlike Attested, AttestationCert is taken from the stored token record.
		AttestationCert = securityToken.AttestationCert;
		SlotAttestationCert = slotAttestation?.ExportCertificatePem() ?? string.Empty;
		AuthType = authType;
		ResetBy = resetBy;
		ResetByFriendlyName = resetByFriendlyName;
	}

	/// <summary>Reset via an anonymous reset with a claimed user name.</summary>
	public DBShieldSecurityTokenResetAudit(DBShieldSecurityToken securityToken, ShieldResetSecurityTokenRequest request, string claimedUserName, X509Certificate2? securityTokenAttestation, X509Certificate2? slotAttestation)
	{
		TenantID = securityToken.TenantID;
		SerialNumber = securityToken.SerialNumber;
		AssignedAlias = securityToken.AssignedAlias;
		SmartCardReset = request.SmartCardReset;
		Fido2Reset = request.Fido2Reset;
		// On this path Attested means a slot attestation certificate was supplied, regardless of
		// the token-level certificate.
		Attested = slotAttestation != null;
		// Prefers the token attestation certificate supplied with the reset, converted to PEM, and
		// falls back to the stored one when none is given.
		AttestationCert = securityTokenAttestation?.ExportCertificatePem() ?? securityToken.AttestationCert;
		SlotAttestationCert = slotAttestation?.ExportCertificatePem() ?? string.Empty;
		// ManagementKeyRegistered and PukEscrowed are not set on this path and stay false; both
		// actor fields hold the claimed name.
		AuthType = "AnonymousResetAuth";
		ResetBy = claimedUserName;
		ResetByFriendlyName = claimedUserName;
	}
}
