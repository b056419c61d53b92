/*
 * Request body that names the token to remove by serial number only; the body carries no user
 * name.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRemoveMySecurityTokenRequest
{
	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonConstructor()]
	public ShieldRemoveMySecurityTokenRequest() { }

	public ShieldRemoveMySecurityTokenRequest(string serialNumber)
	{
		SerialNumber = serialNumber;
	}
}
