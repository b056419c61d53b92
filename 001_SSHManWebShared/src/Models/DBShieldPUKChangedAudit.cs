/*
 * Records one attempt to change a Shield token's PUK as a JSON audit entry: the tenant, token
 * serial and alias, the actor and how they authenticated, whether it succeeded, and attestation
 * certificates. The parameterless constructor serves deserialization. The full constructor copies
 * its arguments and converts the optional slot certificate to PEM. Succeeded is not set by either
 * constructor, so it stays false until a caller assigns it.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Audit record written when the PUK of a Shield security token is changed.
/// </summary>
public class DBShieldPUKChangedAudit
{
	[JsonPropertyName("TenantID")]
	public string? TenantID { get; set; }

	[JsonPropertyName("SerialNumber")]
	public string? SerialNumber { get; set; }

	[JsonPropertyName("AssignedAlias")]
	public string? AssignedAlias { get; set; }

	/// <summary>
	/// Set to the UTC time at construction; deserialization overwrites it when the stored JSON has
	/// the property.
	/// </summary>
	[JsonPropertyName("DateChanged")]
	public DateTimeOffset DateChanged { get; set; } = DateTimeOffset.UtcNow;

	[JsonPropertyName("ActorID")]
	public string ActorID { get; set; } = string.Empty;

	[JsonPropertyName("ActorName")]
	public string ActorName { get; set; } = string.Empty;

	[JsonPropertyName("AuthType")]
	public string AuthType { get; set; } = string.Empty;

	[JsonPropertyName("Succeeded")]
	public bool Succeeded { get; set; }

	[JsonPropertyName("AttestationCert")]
	public string AttestationCert { get; set; } = string.Empty;

	/// <summary>PEM of the slot attestation certificate, if one exists.</summary>
	[JsonPropertyName("SlotAttestationCert")]
	public string SlotAttestationCert { get; set; } = string.Empty;

	public DBShieldPUKChangedAudit()
	{
	}

	public DBShieldPUKChangedAudit(string tenantID, string serialNumber, string assignedAlias, string actorID, string actorName, string authType, string attestationCert, X509Certificate2? slotAttestation)
	{
		TenantID = tenantID;
		SerialNumber = serialNumber;
		AssignedAlias = assignedAlias;
		ActorID = actorID;
		ActorName = actorName;
		AuthType = authType;
		AttestationCert = attestationCert;
		// A null slot certificate yields an empty string rather than null, so this property is
		// never null after this constructor runs.
		SlotAttestationCert = slotAttestation?.ExportCertificatePem() ?? string.Empty;
	}
}
