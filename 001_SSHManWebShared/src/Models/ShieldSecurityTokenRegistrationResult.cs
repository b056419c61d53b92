/*
 * Outcome of registering one token: its serial number, whether the registration succeeded, and a
 * message; the values passed in are not checked.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSecurityTokenRegistrationResult
{
	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("Registered")]
	public bool Registered { get; set; }

	/// <summary>
	/// Free text that stays empty when the JSON leaves it out.
	/// </summary>
	[JsonPropertyName("Message")]
	public string Message { get; set; } = string.Empty;

    [JsonConstructor()]
	public ShieldSecurityTokenRegistrationResult() { }

	public ShieldSecurityTokenRegistrationResult(string serialNumber, bool registered, string message)
	{
		SerialNumber = serialNumber;
		Registered = registered;
		Message = message;
	}
}
