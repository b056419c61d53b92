/*
 * Tracks one request to unblock a security token and its decision. When the requester supplied a
 * PIN, it also holds the hashed PIN and a count of failed attempts against it. HasRequesterPin
 * gates the expiry check, so requests without a PIN never expire through
 * IsExpiredRequesterPinRequest.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// A request for an unblock of a security token.
/// </summary>
public class DBShieldSecurityTokenUnblockRequest
{
	[JsonPropertyName("TenantID")]
	public string TenantID { get; set; } = string.Empty;

	[JsonPropertyName("Requester")]
	public string Requester { get; set; }

	[JsonPropertyName("RequestID")]
	public string RequestID { get; set; } = Guid.NewGuid().ToString();

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	/// <summary>Base64-encoded hash of the requester's PIN.</summary>
	[JsonPropertyName("PublicRequesterPinHash")]
	public string PublicRequesterPinHashBase64 { get; set; }

	[JsonPropertyName("Decider")]
	public string Decider { get; set; }

	[JsonPropertyName("Approved")]
	public bool Approved { get; set; }

	[JsonPropertyName("DateRequested")]
	public DateTimeOffset DateRequested { get; set; } = DateTimeOffset.UtcNow;

	[JsonPropertyName("DateDecided")]
	public DateTimeOffset? DateDecided { get; set; }

	[JsonPropertyName("Deleted")]
	public bool Deleted { get; set; }

	/// <summary>
	/// Marked as a concurrency token, so stores that honor ConcurrencyCheck can detect two writers
	/// updating the count at once instead of losing an increment.
	/// </summary>
	[ConcurrencyCheck]
	[JsonPropertyName("FailedPinAttempts")]
	public int FailedPinAttempts { get; set; }

	[JsonConstructor]
	public DBShieldSecurityTokenUnblockRequest()
	{
	}

	public DBShieldSecurityTokenUnblockRequest(string tenantID, string securityTokenType, string serialNumber, string requester)
	{
		TenantID = tenantID;
		SecurityTokenType = securityTokenType;
		SerialNumber = serialNumber;
		Requester = requester;
	}

	public bool HasRequesterPin() => !string.IsNullOrWhiteSpace(PublicRequesterPinHashBase64);

	public bool IsExpiredRequesterPinRequest(DateTimeOffset now)
	{
		if (HasRequesterPin())
		{
			// Expiry is inclusive at 24 hours: a request made at 08:00 and checked at 08:00 the
			// next day returns true.
			return DateRequested.AddHours(24.0D) <= now;
		}

		return false;
	}

	/// <summary>
	/// Five or more failures count as too many, so the fifth wrong PIN already trips this check.
	/// </summary>
	public bool HasTooManyWrongPins() => FailedPinAttempts >= 5;
}
