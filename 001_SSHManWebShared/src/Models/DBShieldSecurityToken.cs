/*
 * Holds a tenant's stored record of one hardware token: its serial, its assignment to an alias and
 * domain ending, escrowed unblock secrets, FIDO credential references and lifecycle flags. The
 * four-argument constructor normalizes the serial and routes the assignment through AssignTo, so
 * the serial and domain ending are stored in canonical case from the start. Whether the token
 * unblocks with a management key or a PUK is decided by looking up SecurityTokenType in
 * SmartCardTypes. GetUnblockCredentialType and HasEscrowedPuk both branch on that same answer.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Persistent record of a hardware security token known to a tenant's Shield.
/// </summary>
public class DBShieldSecurityToken
{
	[JsonPropertyName("TenantID")]
	public string? TenantID { get; set; }

	/// <summary>Uppercase token serial.</summary>
	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("AttestationCert")]
	public string AttestationCert { get; set; } = string.Empty;

	[JsonPropertyName("AssignedAlias")]
	public string AssignedAlias { get; set; } = string.Empty;

	[JsonPropertyName("AssignedDomainEnding")]
	[StringLength(256)]
	public string AssignedDomainEnding { get; set; } = string.Empty;

	[JsonPropertyName("ManagementKey")]
	public string ManagementKey { get; set; } = string.Empty;

	[JsonPropertyName("TemporaryPIN")]
	public string TemporaryPIN { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("FIDOCred")]
	public string FIDOCred { get; set; } = string.Empty;

	[JsonPropertyName("FIDOCredObjectID")]
	public string FIDOCredObjectID { get; set; } = string.Empty;

	[JsonPropertyName("FIDOCredMainAccountObjectID")]
	public string FIDOCredMainAccountObjectID { get; set; } = string.Empty;

	[JsonPropertyName("Deleted")]
	public bool Deleted { get; set; }

	[JsonPropertyName("IsNew")]
	public bool IsNew { get; set; } = true;

	[JsonPropertyName("LegacyCardUsed")]
	public bool LegacyCardUsed { get; set; }

	[JsonPropertyName("Fido2PinIsPuk")]
	public bool Fido2PinIsPuk { get; set; }

	[JsonPropertyName("UserUnblockAuthorized")]
	public bool UserUnblockAuthorized { get; set; }

	public DBShieldSecurityToken()
	{
	}

	public DBShieldSecurityToken(string tenantID, string alias, string domainEnding, string serialNumber)
	{
		TenantID = tenantID;
		// Throws ArgumentNullException on null; for example " ab12cd " is stored as "AB12CD".
		SerialNumber = NormalizeSerialNumber(serialNumber);
		AssignTo(alias, domainEnding);
	}

	/// <summary>
	/// Normalises a token serial to its canonical trimmed, upper-case form.
	/// </summary>
	public static string NormalizeSerialNumber(string serialNumber)
	{
		ArgumentNullException.ThrowIfNull(serialNumber);
		return serialNumber.Trim().ToUpperInvariant();
	}

	public void AssignTo(string alias, string domainEnding)
	{
		ArgumentNullException.ThrowIfNull(alias);
		ArgumentNullException.ThrowIfNull(domainEnding);

		// The alias is stored exactly as given, while the domain ending is trimmed and
		// lower-cased, for example " Corp.Example " becomes "corp.example".
		AssignedAlias = alias;
		AssignedDomainEnding = domainEnding.Trim().ToLowerInvariant();
	}

	public void Unassign()
	{
		// Clears both assignment fields to empty strings rather than null, matching the defaults
		// of a fresh record.
		AssignedAlias = string.Empty;
		AssignedDomainEnding = string.Empty;
	}

	public bool UnblocksWithManagementKey()
	{
		// Uses SecurityTokenType exactly as stored; any type not in the set, including an empty
		// one, takes the PUK path in the methods below.
		return SmartCardTypes.ShieldManagementKeyUnblockSecurityTokens.Contains(SecurityTokenType);
	}

	public UnblockCredentialType GetUnblockCredentialType()
	{
		var managementKeyUnblock = UnblocksWithManagementKey();
		if (managementKeyUnblock)
		{
			return UnblockCredentialType.ManagementKey;
		}

		return UnblockCredentialType.Puk;
	}

	public bool HasEscrowedPuk()
	{
		// For management-key tokens the escrowed secret is ManagementKey; otherwise TemporaryPIN
		// is checked instead. Whitespace-only values count as absent.
		var managementKeyUnblock = UnblocksWithManagementKey();
		if (managementKeyUnblock)
		{
			return !string.IsNullOrWhiteSpace(ManagementKey);
		}

		return !string.IsNullOrWhiteSpace(TemporaryPIN);
	}

	/// <summary>
	/// True only when the token is deleted AND the token cannot be returned to inventory.
	/// </summary>
	public bool IsRemovedForGood()
	{
		return Deleted && !SmartCardTypes.CanReturnToInventory(SecurityTokenType);
	}
}
