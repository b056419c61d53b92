/*
 * Names one network profile by policy ID and display name, with a flag for whether it already
 * trusts the network CA; the flag reads false when the JSON leaves it out.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRadSecNetworkProfileModel
{
	[JsonPropertyName("PolicyID")]
	public string PolicyID { get; set; } = string.Empty;

	[JsonPropertyName("DisplayName")]
	public string DisplayName { get; set; } = string.Empty;

	[JsonPropertyName("AlreadyTrustsNetworkCA")]
	public bool AlreadyTrustsNetworkCA { get; set; }

	[JsonConstructor()]
	public ShieldRadSecNetworkProfileModel() { }

	public ShieldRadSecNetworkProfileModel(string policyID, string displayName, bool alreadyTrustsNetworkCA)
	{
		PolicyID = policyID;
		DisplayName = displayName;
		AlreadyTrustsNetworkCA = alreadyTrustsNetworkCA;
	}
}
