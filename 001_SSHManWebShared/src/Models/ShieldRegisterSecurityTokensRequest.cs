/*
 * Batch request that lists several tokens to register under one subscription.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRegisterSecurityTokensRequest
{
	[JsonPropertyName("SubscriptionID")]
	public string SubscriptionID { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokens")]
	public List<ShieldSecurityTokenToRegister> SecurityTokens { get; set; } = default!;

	[JsonConstructor()]
	public ShieldRegisterSecurityTokensRequest() { }

	public ShieldRegisterSecurityTokensRequest(string subscriptionID, List<ShieldSecurityTokenToRegister> securityTokens)
	{
		SubscriptionID = subscriptionID;
		SecurityTokens = securityTokens;
	}
}
