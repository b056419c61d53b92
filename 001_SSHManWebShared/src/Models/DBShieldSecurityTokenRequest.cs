/*
 * Stores a user's request for a Shield security token, together with delivery details and the
 * later decision, deletion and fulfilment fields. The four-argument constructor validates and
 * canonicalizes the requester and recipient, and marks the request as made on someone's behalf
 * when they differ. The request-based constructor chains to it, passing the user name and the
 * trimmed token type from the incoming ShieldRequestSecurityTokenRequest. It then copies the
 * delivery data, skipping the address when office pickup is chosen, and shifts DateRequested into
 * the requester's UTC offset if one was sent.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// A user's request for a Shield security token, and the administrator's record of it.
/// </summary>
public class DBShieldSecurityTokenRequest
{
	[JsonPropertyName("TenantID")]
	public string TenantID { get; set; } = string.Empty;

	/// <summary>
	/// Each new instance gets a fresh GUID string; deserialization replaces it with the stored
	/// identifier.
	/// </summary>
	[JsonPropertyName("RequestID")]
	public string RequestID { get; set; } = Guid.NewGuid().ToString();

	[JsonPropertyName("AssignedTo")]
	public string AssignedTo { get; set; } = string.Empty;

	[JsonPropertyName("FullName")]
	public string FullName { get; set; } = string.Empty;

	[JsonPropertyName("BehalfSomeone")]
	public bool BehalfSomeone { get; set; }

	[JsonPropertyName("Address")]
	public string Address { get; set; } = string.Empty;

	[JsonPropertyName("City")]
	public string City { get; set; } = string.Empty;

	[JsonPropertyName("State")]
	public string State { get; set; } = string.Empty;

	[JsonPropertyName("Country")]
	public string Country { get; set; } = string.Empty;

	[JsonPropertyName("ZipCode")]
	public string ZipCode { get; set; } = string.Empty;

	[JsonPropertyName("PickupInOffice")]
	public bool PickupInOffice { get; set; }

	[JsonPropertyName("ReasonForRequest")]
	public string ReasonForRequest { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("Requester")]
	public string Requester { get; set; } = string.Empty;

	[JsonPropertyName("Decider")]
	public string Decider { get; set; } = string.Empty;

	/// <summary>
	/// Nullable, so a request with no decision yet (null) is distinct from an explicit rejection
	/// (false).
	/// </summary>
	[JsonPropertyName("Approved")]
	public bool? Approved { get; set; }

	[JsonPropertyName("Deleted")]
	public bool? Deleted { get; set; }

	[JsonPropertyName("DeletedBy")]
	public string? DeletedBy { get; set; }

	[JsonPropertyName("DateRequested")]
	public DateTimeOffset DateRequested { get; set; } = DateTimeOffset.UtcNow;

	[JsonPropertyName("DateDeleted")]
	public DateTimeOffset? DateDeleted { get; set; }

	[JsonPropertyName("DeletionReason")]
	public string? DeletionReason { get; set; }

	[JsonPropertyName("AssignedBy")]
	public string? AssignedBy { get; set; }

	[JsonPropertyName("SerialNumber")]
	public string? SerialNumber { get; set; }

	[JsonPropertyName("AttestationCert")]
	public string? AttestationCert { get; set; }

	[JsonPropertyName("DateDecided")]
	public DateTimeOffset? DateDecided { get; set; }

	[JsonPropertyName("ReviewJustification")]
	public string? ReviewJustification { get; set; }

	[JsonPropertyName("TrackingNumber")]
	public string? TrackingNumber { get; set; }

	[JsonPropertyName("CostCenter")]
	public string? CostCenter { get; set; }

	public DBShieldSecurityTokenRequest()
	{
	}

	public DBShieldSecurityTokenRequest(string tenantID, string requester, string assignedTo, string securityTokenType)
	{
		// Throws for a null, empty or whitespace-only tenant, requester or recipient;
		// securityTokenType is not checked here.
		ArgumentException.ThrowIfNullOrWhiteSpace(tenantID);
		ArgumentException.ThrowIfNullOrWhiteSpace(requester);
		ArgumentException.ThrowIfNullOrWhiteSpace(assignedTo);

		TenantID = tenantID;
		Requester = requester.Trim().ToLowerInvariant();
		AssignedTo = assignedTo.Trim().ToLowerInvariant();
		BehalfSomeone = !string.Equals(Requester, AssignedTo, StringComparison.Ordinal);
		SecurityTokenType = securityTokenType;
	}

	public DBShieldSecurityTokenRequest(string tenantID, string requester, ShieldRequestSecurityTokenRequest securityTokenRequest, string fullName)
		: this(tenantID, requester, (securityTokenRequest ?? throw new ArgumentNullException(nameof(securityTokenRequest))).UserName, securityTokenRequest.SecurityTokenType.Trim())
	{
		FullName = fullName;
		PickupInOffice = securityTokenRequest.PickupInOffice;

		// With office pickup the address fields stay empty, even if the incoming request carried
		// an address.
		if (!PickupInOffice)
		{
			Address = securityTokenRequest.Address.Trim();
			City = securityTokenRequest.City.Trim();
			State = securityTokenRequest.State.Trim();
			// Only the country is upper-cased, for example " de " becomes "DE"; the other address
			// parts keep their case.
			Country = securityTokenRequest.Country.Trim().ToUpperInvariant();
			ZipCode = securityTokenRequest.ZipCode.Trim();
		}

		ReasonForRequest = securityTokenRequest.ReasonForRequest.Trim();

		// ToOffset keeps the same instant and changes only the offset; for example, 120 minutes
		// turns 10:00 +00:00 into 12:00 +02:00.
		if (securityTokenRequest.RequesterUtcOffsetMinutes is int offsetMinutes)
		{
			DateRequested = DateRequested.ToOffset(TimeSpan.FromMinutes(offsetMinutes));
		}
	}
}
