/*
 * Records whose PUK was retrieved, for which token serial and tenant, and when, as a JSON audit
 * entry. The constructor copies its four arguments unchanged, and DateAccessed defaults to the UTC
 * time of construction.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Audit record written when a PUK is retrieved for an owner.
/// </summary>
public class DBShieldPUKRetrievalAudit
{
	[JsonPropertyName("TenantID")]
	public string? TenantID { get; set; }

	[JsonPropertyName("OwnerID")]
	public string? OwnerID { get; set; }

	[JsonPropertyName("OwnerFriendlyName")]
	public string? OwnerFriendlyName { get; set; }

	[JsonPropertyName("SerialNumber")]
	public string? SerialNumber { get; set; }

	[JsonPropertyName("DateAccessed")]
	public DateTimeOffset DateAccessed { get; set; } = DateTimeOffset.UtcNow;

	public DBShieldPUKRetrievalAudit()
	{
	}

	public DBShieldPUKRetrievalAudit(string tenantID, string ownerID, string ownerFriendlyName, string serialNumber)
	{
		TenantID = tenantID;
		OwnerID = ownerID;
		OwnerFriendlyName = ownerFriendlyName;
		SerialNumber = serialNumber;
	}
}
