/*
 * Detailed view of one inventory security token: its record, whether it was removed, the user
 * names that hold credentials on it, the originating request if any, and the holder's user name.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSecurityTokenDetailsResponse
{
	[JsonPropertyName("SecurityToken")]
	public ShieldInventorySecurityToken SecurityToken { get; set; } = new();

	[JsonPropertyName("Removed")]
	public bool Removed { get; set; }

	[JsonPropertyName("CredentialUserNames")]
	public List<string> CredentialUserNames { get; set; } = [];

	/// <summary>
	/// The constructor does not null-check this member, so it may be null.
	/// </summary>
	[JsonPropertyName("OriginatingRequest")]
	public ShieldIdentitySecurityTokenRequest? OriginatingRequest { get; set; }

	[JsonPropertyName("HolderUserName")]
	public string HolderUserName { get; set; } = string.Empty;

    [JsonConstructor()]
	public ShieldSecurityTokenDetailsResponse() { }

	/// <summary>
	/// Null checks cover every reference argument except originatingRequest, and they throw
	/// ArgumentNullException before any property is set.
	/// </summary>
	public ShieldSecurityTokenDetailsResponse(ShieldInventorySecurityToken securityToken, bool removed, List<string> credentialUserNames, ShieldIdentitySecurityTokenRequest? originatingRequest, string holderUserName)
	{
		ArgumentNullException.ThrowIfNull(securityToken);
		ArgumentNullException.ThrowIfNull(credentialUserNames);
		ArgumentNullException.ThrowIfNull(holderUserName);

		SecurityToken = securityToken;
		Removed = removed;
		CredentialUserNames = credentialUserNames;
		OriginatingRequest = originatingRequest;
		HolderUserName = holderUserName;
	}
}
