/*
 * Summary of a registered token, copied from a security token change audit record: serial number,
 * type and attestation flag.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRegisteredSecurityToken
{
	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("Attested")]
	public bool Attested { get; set; }

	[JsonConstructor()]
	public ShieldRegisteredSecurityToken() { }

	public ShieldRegisteredSecurityToken(DBShieldSecurityTokenChangedAudit audit)
	{
		// Throws ArgumentNullException on a null audit before any field is read.
		ArgumentNullException.ThrowIfNull(audit);

		SerialNumber = audit.SerialNumber;
		SecurityTokenType = audit.SecurityTokenType;
		Attested = audit.Attested;
	}
}
