/*
 * Request to register one security token under a subscription by serial number and type,
 * optionally with attestation certificates and a management key. The three constructors chain from
 * shortest to longest, and each adds fields on top of the one before, so a caller must pass
 * attestation PEMs before it can pass a management key. HasAttestation and HasManagementKey report
 * whether those optional strings hold non-whitespace text.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRegisterSecurityTokenRequest
{
	[JsonPropertyName("SubscriptionID")]
	public string SubscriptionID { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenAttestationCertificatePem")]
	public string? SecurityTokenAttestationCertificatePem { get; set; }

	[JsonPropertyName("SlotAttestationCertificatePem")]
	public string? SlotAttestationCertificatePem { get; set; }

	[JsonPropertyName("ManagementKey")]
	public string? ManagementKey { get; set; }

	[JsonConstructor()]
	public ShieldRegisterSecurityTokenRequest() { }

	public ShieldRegisterSecurityTokenRequest(string subscriptionID, string serialNumber, string securityTokenType)
	{
		SubscriptionID = subscriptionID;
		SerialNumber = serialNumber;
		SecurityTokenType = securityTokenType;
	}

	public ShieldRegisterSecurityTokenRequest(string subscriptionID, string serialNumber, string securityTokenType, string securityTokenAttestationCertificatePem, string slotAttestationCertificatePem) : this(subscriptionID, serialNumber, securityTokenType)
	{
		SecurityTokenAttestationCertificatePem = securityTokenAttestationCertificatePem;
		SlotAttestationCertificatePem = slotAttestationCertificatePem;
	}

	/// <summary>
	/// Example: if blank attestation PEMs are passed here, the key is still set, so HasAttestation
	/// returns false while HasManagementKey can return true.
	/// </summary>
	public ShieldRegisterSecurityTokenRequest(string subscriptionID, string serialNumber, string securityTokenType, string securityTokenAttestationCertificatePem, string slotAttestationCertificatePem, string managementKey) : this(subscriptionID, serialNumber, securityTokenType, securityTokenAttestationCertificatePem, slotAttestationCertificatePem)
	{
		ManagementKey = managementKey;
	}

	public bool HasAttestation()
	{
		// Needs both PEMs; null, empty or whitespace in either one gives false.
		return !string.IsNullOrWhiteSpace(SecurityTokenAttestationCertificatePem) && !string.IsNullOrWhiteSpace(SlotAttestationCertificatePem);
	}

	public bool HasManagementKey()
	{
		return !string.IsNullOrWhiteSpace(ManagementKey);
	}
}
