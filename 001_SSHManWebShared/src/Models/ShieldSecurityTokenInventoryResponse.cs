/*
 * Inventory of security tokens split into three lists: assigned, unassigned and removed.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSecurityTokenInventoryResponse
{
	[JsonPropertyName("AssignedSecurityTokens")]
	public List<ShieldInventorySecurityToken> AssignedSecurityTokens { get; set; } = [];

	[JsonPropertyName("UnassignedSecurityTokens")]
	public List<ShieldInventorySecurityToken> UnassignedSecurityTokens { get; set; } = [];

	[JsonPropertyName("RemovedSecurityTokens")]
	public List<ShieldInventorySecurityToken> RemovedSecurityTokens { get; set; } = [];

	/// <summary>
	/// Deserialization starts from empty lists, so a group missing from the JSON reads as empty
	/// rather than null.
	/// </summary>
	[JsonConstructor()]
	public ShieldSecurityTokenInventoryResponse() { }

	/// <summary>
	/// Each list is null-checked and then stored by reference, so all three are non-null after this
	/// constructor, and an empty list just means that group has no tokens.
	/// </summary>
	public ShieldSecurityTokenInventoryResponse(List<ShieldInventorySecurityToken> assignedSecurityTokens, List<ShieldInventorySecurityToken> unassignedSecurityTokens, List<ShieldInventorySecurityToken> removedSecurityTokens)
	{
		ArgumentNullException.ThrowIfNull(assignedSecurityTokens);
		ArgumentNullException.ThrowIfNull(unassignedSecurityTokens);
		ArgumentNullException.ThrowIfNull(removedSecurityTokens);

		AssignedSecurityTokens = assignedSecurityTokens;
		UnassignedSecurityTokens = unassignedSecurityTokens;
		RemovedSecurityTokens = removedSecurityTokens;
	}
}
