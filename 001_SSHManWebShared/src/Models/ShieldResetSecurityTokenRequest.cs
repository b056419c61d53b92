/*
 * Request to reset a user's security token, where the smart-card and FIDO2 resets are chosen
 * independently and attestation PEMs are optional.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldResetSecurityTokenRequest
{
	[JsonPropertyName("UserName")]
	public string UserName { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("SmartCardReset")]
	public bool SmartCardReset { get; set; }

	[JsonPropertyName("Fido2Reset")]
	public bool Fido2Reset { get; set; }

	[JsonPropertyName("SecurityTokenAttestationCertificatePem")]
	public string? SecurityTokenAttestationCertificatePem { get; set; }

	[JsonPropertyName("SlotAttestationCertificatePem")]
	public string? SlotAttestationCertificatePem { get; set; }

	[JsonConstructor()]
	public ShieldResetSecurityTokenRequest() { }

	/// <summary>
	/// Takes the attestation PEMs as non-null parameters, but HasAttestation still checks them for
	/// blank text, so callers can pass empty strings when they have none.
	/// </summary>
	public ShieldResetSecurityTokenRequest(string userName, string serialNumber, bool smartCardReset, bool fido2Reset, string securityTokenAttestationCertificatePem, string slotAttestationCertificatePem)
	{
		UserName = userName;
		SerialNumber = serialNumber;
		SmartCardReset = smartCardReset;
		Fido2Reset = fido2Reset;
		SecurityTokenAttestationCertificatePem = securityTokenAttestationCertificatePem;
		SlotAttestationCertificatePem = slotAttestationCertificatePem;
	}

	public bool ResetsAnything()
	{
		// True if either reset is chosen; with both flags false the request resets nothing.
		return SmartCardReset || Fido2Reset;
	}

	public bool HasAttestation()
	{
		// Both PEMs must hold non-whitespace text; one of them alone gives false.
		return !string.IsNullOrWhiteSpace(SecurityTokenAttestationCertificatePem) && !string.IsNullOrWhiteSpace(SlotAttestationCertificatePem);
	}
}
