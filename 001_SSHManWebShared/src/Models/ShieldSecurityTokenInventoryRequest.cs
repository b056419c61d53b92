/*
 * Request to look up a security token in inventory by subscription and serial number, sent as
 * JSON; both fields default to empty strings.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSecurityTokenInventoryRequest
{
	[JsonPropertyName("SubscriptionID")]
	public string SubscriptionID { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonConstructor()]
	public ShieldSecurityTokenInventoryRequest() { }

	public ShieldSecurityTokenInventoryRequest(string subscriptionID, string serialNumber)
	{
		SubscriptionID = subscriptionID;
		SerialNumber = serialNumber;
	}
}
