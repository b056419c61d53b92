/*
 * Request to unblock a user's security token by serial number, carrying an identity token and the
 * authentication type behind it.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRequestUnblockRequest
{
	[JsonPropertyName("UserName")]
	public string UserName { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("IDToken")]
	public string IDToken { get; set; } = string.Empty;

	[JsonPropertyName("AuthenticationType")]
	public IdentityAuthenticationType AuthenticationType { get; set; }

	[JsonConstructor()]
	public ShieldRequestUnblockRequest() { }

	/// <summary>
	/// IDToken is not a parameter and stays empty until it is set; the authentication type defaults
	/// to MFA here but not during deserialization.
	/// </summary>
	public ShieldRequestUnblockRequest(string userName, string serialNumber, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA)
	{
		UserName = userName;
		SerialNumber = serialNumber;
		AuthenticationType = authenticationType;
	}
}
