/*
 * Audit log entry for one security token change, flattened from the stored audit record into
 * JSON-ready fields, including who made the change and that person's friendly name.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSecurityTokenAuditLog
{
	[JsonPropertyName("Date")]
	public DateTimeOffset Date { get; set; }

	[JsonPropertyName("Action")]
	public string Action { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("AssignedAlias")]
	public string AssignedAlias { get; set; } = string.Empty;

	[JsonPropertyName("AssignedDomainEnding")]
	public string AssignedDomainEnding { get; set; } = string.Empty;

	[JsonPropertyName("Attested")]
	public bool Attested { get; set; }

	[JsonPropertyName("ChangedBy")]
	public string ChangedBy { get; set; } = string.Empty;

	[JsonPropertyName("ChangedByFriendlyName")]
	public string ChangedByFriendlyName { get; set; } = string.Empty;

	[JsonConstructor()]
	public ShieldSecurityTokenAuditLog() { }

	public ShieldSecurityTokenAuditLog(DBShieldSecurityTokenChangedAudit audit)
	{
		// A null audit throws ArgumentNullException before anything is copied, so an entry is
		// never half-filled from a missing record.
		ArgumentNullException.ThrowIfNull(audit);

		Date = audit.DateChanged;
		Action = audit.Action;
		SerialNumber = audit.SerialNumber;
		SecurityTokenType = audit.SecurityTokenType;
		// The assigned alias and the domain ending are copied as separate strings; nothing here
		// joins them.
		AssignedAlias = audit.AssignedAlias;
		AssignedDomainEnding = audit.AssignedDomainEnding;
		Attested = audit.Attested;
		ChangedBy = audit.ChangedBy;
		ChangedByFriendlyName = audit.ChangedByFriendlyName;
	}
}
