/*
 * Audit view of one security token request, flattened from the stored request record. It records
 * who asked and for whom, the token type and reason, the approval decision, the assignment and
 * tracking number, and the deletion details. Most later-stage fields are nullable, so they can
 * carry null when the record has no value.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldSecurityTokenRequestAuditLog
{
	[JsonPropertyName("RequestID")]
	public string RequestID { get; set; } = string.Empty;

	[JsonPropertyName("DateRequested")]
	public DateTimeOffset DateRequested { get; set; }

	[JsonPropertyName("Requester")]
	public string Requester { get; set; } = string.Empty;

	[JsonPropertyName("AssignedTo")]
	public string AssignedTo { get; set; } = string.Empty;

	[JsonPropertyName("BehalfSomeone")]
	public bool BehalfSomeone { get; set; }

	[JsonPropertyName("SecurityTokenType")]
	public string SecurityTokenType { get; set; } = string.Empty;

	[JsonPropertyName("ReasonForRequest")]
	public string ReasonForRequest { get; set; } = string.Empty;

	[JsonPropertyName("PickupInOffice")]
	public bool PickupInOffice { get; set; }

	/// <summary>
	/// Has three states: the copy keeps the record's null instead of turning it into false, unlike
	/// Deleted.
	/// </summary>
	[JsonPropertyName("Approved")]
	public bool? Approved { get; set; }

	[JsonPropertyName("Decider")]
	public string Decider { get; set; } = string.Empty;

	[JsonPropertyName("DateDecided")]
	public DateTimeOffset? DateDecided { get; set; }

	[JsonPropertyName("ReviewJustification")]
	public string? ReviewJustification { get; set; }

	[JsonPropertyName("SerialNumber")]
	public string? SerialNumber { get; set; }

	[JsonPropertyName("AssignedBy")]
	public string? AssignedBy { get; set; }

	[JsonPropertyName("TrackingNumber")]
	public string? TrackingNumber { get; set; }

	/// <summary>
	/// Non-nullable here even though the record's value may be null, because the constructor maps
	/// null to false.
	/// </summary>
	[JsonPropertyName("Deleted")]
	public bool Deleted { get; set; }

	[JsonPropertyName("DeletedBy")]
	public string? DeletedBy { get; set; }

	[JsonPropertyName("DateDeleted")]
	public DateTimeOffset? DateDeleted { get; set; }

	[JsonPropertyName("DeletionReason")]
	public string? DeletionReason { get; set; }

	[JsonConstructor()]
	public ShieldSecurityTokenRequestAuditLog() { }

	public ShieldSecurityTokenRequestAuditLog(DBShieldSecurityTokenRequest request)
	{
		// A null request throws ArgumentNullException before anything is copied.
		ArgumentNullException.ThrowIfNull(request);

		RequestID = request.RequestID;
		DateRequested = request.DateRequested;
		Requester = request.Requester;
		AssignedTo = request.AssignedTo;
		BehalfSomeone = request.BehalfSomeone;
		SecurityTokenType = request.SecurityTokenType;
		ReasonForRequest = request.ReasonForRequest;
		PickupInOffice = request.PickupInOffice;
		Approved = request.Approved;
		Decider = request.Decider;
		DateDecided = request.DateDecided;
		ReviewJustification = request.ReviewJustification;
		SerialNumber = request.SerialNumber;
		AssignedBy = request.AssignedBy;
		TrackingNumber = request.TrackingNumber;
		// Example: a record with Deleted null gives Deleted false here, the same as an explicit
		// false, while a null Approved stays null.
		Deleted = request.Deleted ?? false;
		DeletedBy = request.DeletedBy;
		DateDeleted = request.DateDeleted;
		DeletionReason = request.DeletionReason;
	}
}
