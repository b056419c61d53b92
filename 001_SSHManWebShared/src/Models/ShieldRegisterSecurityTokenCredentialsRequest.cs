/*
 * Request to register a security token's credentials for a user, with reset choices, an optional
 * management key, PUK and attestation PEMs, and an identity token with its authentication type.
 * The longer constructor chains to the shorter one, so the base fields are set first and the
 * optional secrets are added after. The helper methods turn the optional strings and the reset
 * flags into yes/no checks, and they treat null, empty and whitespace alike.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRegisterSecurityTokenCredentialsRequest
{
	[JsonPropertyName("UserName")]
	public string UserName { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("SmartCardReset")]
	public bool SmartCardReset { get; set; }

	[JsonPropertyName("Fido2Reset")]
	public bool Fido2Reset { get; set; }

	[JsonPropertyName("ManagementKey")]
	public string? ManagementKey { get; set; }

	[JsonPropertyName("Puk")]
	public string? Puk { get; set; }

	[JsonPropertyName("Fido2PinIsPuk")]
	public bool Fido2PinIsPuk { get; set; }

	[JsonPropertyName("SecurityTokenAttestationCertificatePem")]
	public string? SecurityTokenAttestationCertificatePem { get; set; }

	[JsonPropertyName("SlotAttestationCertificatePem")]
	public string? SlotAttestationCertificatePem { get; set; }

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("IDToken")]
	public string IDToken { get; set; } = string.Empty;

	/// <summary>
	/// Deserialization gives this the JSON value or the enum's zero value, while both coded
	/// constructors default it to MFA.
	/// </summary>
	[JsonPropertyName("AuthenticationType")]
	public IdentityAuthenticationType AuthenticationType { get; set; }

	[JsonConstructor()]
	public ShieldRegisterSecurityTokenCredentialsRequest() { }

	/// <summary>
	/// Leaves IDToken, SecurityTokenType, Fido2PinIsPuk and every nullable secret at their defaults
	/// for the caller to fill.
	/// </summary>
	public ShieldRegisterSecurityTokenCredentialsRequest(string userName, string serialNumber, bool smartCardReset, bool fido2Reset, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA)
	{
		UserName = userName;
		SerialNumber = serialNumber;
		SmartCardReset = smartCardReset;
		Fido2Reset = fido2Reset;
		AuthenticationType = authenticationType;
	}

	public ShieldRegisterSecurityTokenCredentialsRequest(string userName, string serialNumber, bool smartCardReset, bool fido2Reset, string managementKey, string puk, string securityTokenAttestationCertificatePem, string slotAttestationCertificatePem, string securityTokenType, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA) : this(userName, serialNumber, smartCardReset, fido2Reset, authenticationType)
	{
		ManagementKey = managementKey;
		Puk = puk;
		SecurityTokenAttestationCertificatePem = securityTokenAttestationCertificatePem;
		SlotAttestationCertificatePem = slotAttestationCertificatePem;
		SecurityTokenType = securityTokenType;
	}

	public bool ResetsAnything()
	{
		return SmartCardReset || Fido2Reset;
	}

	public bool HasAttestation()
	{
		// Both PEMs must hold non-whitespace text; one of them alone counts as no attestation.
		return !string.IsNullOrWhiteSpace(SecurityTokenAttestationCertificatePem) && !string.IsNullOrWhiteSpace(SlotAttestationCertificatePem);
	}

	public bool HasManagementKey()
	{
		return !string.IsNullOrWhiteSpace(ManagementKey);
	}

	public bool HasPuk()
	{
		return !string.IsNullOrWhiteSpace(Puk);
	}
}
