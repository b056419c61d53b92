/*
 * Stores an issued smart-card certificate as PEM, together with the token serial it was
 * provisioned for, the issuing CA and agent, and the requester's identity and authentication. It
 * also keeps key slot and attestation facts, plus revocation and expiry state. The shorter
 * constructor extracts the serial number, PEM and expiry from the X509Certificate2. The longer one
 * chains to it and adds directory object IDs and attestation certificates. LastExpiryReminderSent
 * is left out of JSON, so serialized copies of the record do not carry it.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// A smart-card certificate, keyed by the serial number of the security token it was issued for.
/// </summary>
public class DBShieldSmartCardCertificate
{
	[JsonPropertyName("TenantID")]
	public string? TenantID { get; set; }

	/// <summary>The token serial number that key material was provisioned on.</summary>
	[JsonPropertyName("SecurityTokenSerialNumber")]
	public string? SecurityTokenSerialNumber { get; set; }

	[JsonPropertyName("CertificateSerialNumber")]
	public string? CertificateSerialNumber { get; set; }

	[JsonPropertyName("RequestDate")]
	public DateTimeOffset RequestDate { get; set; } = DateTimeOffset.UtcNow;

	[JsonPropertyName("Certificate")]
	public string Certificate { get; set; }

	[JsonPropertyName("KeySlot")]
	public string KeySlot { get; set; } = string.Empty;

	[JsonPropertyName("AttestationCert")]
	public string AttestationCert { get; set; } = string.Empty;

	/// <summary>PEM of the slot attestation certificate, if one exists.</summary>
	[JsonPropertyName("SlotAttestationCert")]
	public string SlotAttestationCert { get; set; } = string.Empty;

	[JsonPropertyName("Revoked")]
	public bool Revoked { get; set; }

	[JsonPropertyName("RevocationReason")]
	public string? RevocationReason { get; set; }

	[JsonPropertyName("ExpiryDate")]
	public DateTimeOffset ExpiryDate { get; set; }

	[JsonPropertyName("CAName")]
	public string CAName { get; set; }

	[JsonPropertyName("AgentURL")]
	public string AgentURL { get; set; }

	[JsonPropertyName("AuthType")]
	public string AuthType { get; set; }

	[JsonPropertyName("AuthGuid")]
	public string AuthGuid { get; set; }

	[JsonPropertyName("RequesterTenantID")]
	public string? RequesterTenantID { get; set; }

	[JsonPropertyName("UserName")]
	public string UserName { get; set; }

	[JsonPropertyName("DomainID")]
	public string? DomainID { get; set; }

	[JsonPropertyName("UserObjectID")]
	public string UserObjectID { get; set; } = string.Empty;

	[JsonPropertyName("MainAccountObjectID")]
	public string MainAccountObjectID { get; set; } = string.Empty;

	[JsonPropertyName("Attested")]
	public bool Attested { get; set; }

	[JsonPropertyName("ServerHeldKey")]
	public bool ServerHeldKey { get; set; }

	/// <summary>
	/// Every new record carries event ID 13 unless it is changed later.
	/// </summary>
	[JsonPropertyName("EventID")]
	public int EventID { get; set; } = 13;

	[JsonIgnore]
	public DateTimeOffset? LastExpiryReminderSent { get; set; }

	[JsonConstructor]
	public DBShieldSmartCardCertificate()
	{
	}

	public DBShieldSmartCardCertificate(
		string tenantID,
		string securityTokenSerialNumber,
		X509Certificate2 certificate,
		string caID,
		string agentURL,
		string authType,
		string authGuid,
		string requesterTenantID,
		string userName,
		string domainID,
		string keySlot,
		bool attested,
		bool serverHeldKey)
	{
		TenantID = tenantID;
		SecurityTokenSerialNumber = securityTokenSerialNumber;
		// This is the certificate's own serial as X509Certificate2 reports it, a hex string, kept
		// apart from the token serial.
		CertificateSerialNumber = certificate.SerialNumber;
		Certificate = certificate.ExportCertificatePem();
		// NotAfter is in local time; converting it to UTC first gives a zero offset, so a NotAfter
		// of 01:00 local at +01:00 is stored as 00:00 +00:00.
		ExpiryDate = new DateTimeOffset(certificate.NotAfter.ToUniversalTime());
		// Starts as an empty string instead of null, and Revoked stays false.
		RevocationReason = string.Empty;
		CAName = caID;
		AgentURL = agentURL;
		AuthType = authType;
		AuthGuid = authGuid;
		RequesterTenantID = requesterTenantID;
		UserName = userName;
		DomainID = domainID;
		KeySlot = keySlot;
		Attested = attested;
		ServerHeldKey = serverHeldKey;
	}

	/// <summary>
	/// Chains to the shorter constructor first, so the serial, PEM and expiry are already set
	/// before the identity and attestation fields are filled in.
	/// </summary>
	public DBShieldSmartCardCertificate(
		string tenantID,
		string securityTokenSerialNumber,
		X509Certificate2 certificate,
		string caID,
		string agentURL,
		string authType,
		string authGuid,
		string requesterTenantID,
		string userName,
		string userObjectID,
		string mainAccountObjectID,
		string domainID,
		string keySlot,
		bool attested,
		bool serverHeldKey,
		string attestationCert,
		X509Certificate2? slotAttestation)
		: this(tenantID, securityTokenSerialNumber, certificate, caID, agentURL, authType, authGuid, requesterTenantID, userName, domainID, keySlot, attested, serverHeldKey)
	{
		UserObjectID = userObjectID;
		MainAccountObjectID = mainAccountObjectID;
		AttestationCert = attestationCert;
		// A missing slot certificate is stored as an empty string.
		SlotAttestationCert = slotAttestation?.ExportCertificatePem() ?? string.Empty;
	}
}
