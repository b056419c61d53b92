/*
 * Reply to an unblock request, built from the stored request record plus a requester PIN.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRequestUnblockResponse
{
	[JsonPropertyName("RequestID")]
	public string RequestID { get; set; } = string.Empty;

	[JsonPropertyName("SerialNumber")]
	public string SerialNumber { get; set; } = string.Empty;

	[JsonPropertyName("AutoApproved")]
	public bool AutoApproved { get; set; }

	[JsonPropertyName("RequesterPin")]
	public string? RequesterPin { get; set; }

	[JsonConstructor()]
	public ShieldRequestUnblockResponse() { }

	public ShieldRequestUnblockResponse(DBShieldSecurityTokenUnblockRequest unblockRequest, string requesterPin)
	{
		// There is no null check, so a null unblockRequest throws NullReferenceException on this
		// first read.
		RequestID = unblockRequest.RequestID;
		SerialNumber = unblockRequest.SerialNumber;
		// AutoApproved copies the stored Approved value as it is when the response is built.
		AutoApproved = unblockRequest.Approved;
		RequesterPin = requesterPin;
	}
}
