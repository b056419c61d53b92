/*
 * Request for a new security token for a user, with an address, a reason, an in-office pickup
 * choice and the requester's UTC offset in minutes.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRequestSecurityTokenRequest
{
	[JsonPropertyName("UserName")]
	public string UserName { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	/// <summary>
	/// None of the address fields is format-checked here; any that are missing deserialize as empty
	/// strings.
	/// </summary>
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

	[JsonPropertyName("ReasonForRequest")]
	public string ReasonForRequest { get; set; } = string.Empty;

	[JsonPropertyName("PickupInOffice")]
	public bool PickupInOffice { get; set; }

	/// <summary>
	/// Nullable so that an absent offset stays null instead of becoming 0, which would read as a
	/// real offset of zero minutes.
	/// </summary>
	[JsonPropertyName("RequesterUtcOffsetMinutes")]
	public int? RequesterUtcOffsetMinutes { get; set; }

	[JsonConstructor()]
	public ShieldRequestSecurityTokenRequest() { }

	/// <summary>
	/// Copies each argument straight onto its property with no checks, so a null string passed here
	/// replaces the empty-string default.
	/// </summary>
	public ShieldRequestSecurityTokenRequest(string userName, string securityTokenType, string address, string city, string state, string country, string zipCode, string reasonForRequest, bool pickupInOffice, int? requesterUtcOffsetMinutes)
	{
		UserName = userName;
		SecurityTokenType = securityTokenType;
		Address = address;
		City = city;
		State = state;
		Country = country;
		ZipCode = zipCode;
		ReasonForRequest = reasonForRequest;
		PickupInOffice = pickupInOffice;
		RequesterUtcOffsetMinutes = requesterUtcOffsetMinutes;
	}
}
