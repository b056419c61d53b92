/*
 * Batch response that holds a list of per-token registration results.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRegisterSecurityTokensResponse
{
	[JsonPropertyName("SecurityTokens")]
	public List<ShieldSecurityTokenRegistrationResult> SecurityTokens { get; set; } = [];

	[JsonConstructor()]
	public ShieldRegisterSecurityTokensResponse() { }

	public ShieldRegisterSecurityTokensResponse(List<ShieldSecurityTokenRegistrationResult> securityTokens)
	{
		// Rejects null up front, so SecurityTokens is never null when the object is built through
		// this constructor.
		ArgumentNullException.ThrowIfNull(securityTokens);

		SecurityTokens = securityTokens;
	}
}
