using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// SIEM event emit view-model containing data about a security token request lifecycle event
/// </summary>
public class ShieldSecurityTokenRequestSIEMEvent
{
    /// <summary>
    /// The name of the SIEM event
    /// </summary>
    [JsonPropertyName("EventName")]
    public string EventName { get; set; } = string.Empty;

    /// <summary>
    /// The tenant the event belongs to
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    /// <summary>
    /// The ID of the security token request
    /// </summary>
    [JsonPropertyName("RequestID")]
    public string RequestID { get; set; } = string.Empty;

    /// <summary>
    /// The type of security token requested
    /// </summary>
    [JsonPropertyName("SecurityTokenType")]
    public string SecurityTokenType { get; set; } = string.Empty;

    /// <summary>
    /// The security token requester
    /// </summary>
    [JsonPropertyName("Requester")]
    public string Requester { get; set; } = string.Empty;

    /// <summary>
    /// The person the security token is for
    /// </summary>
    [JsonPropertyName("AssignedTo")]
    public string AssignedTo { get; set; } = string.Empty;

    /// <summary>
    /// The business justification for the request
    /// </summary>
    [JsonPropertyName("ReasonForRequest")]
    public string ReasonForRequest { get; set; } = string.Empty;

    /// <summary>
    /// The reader who decided the request
    /// </summary>
    [JsonPropertyName("Decider")]
    public string Decider { get; set; } = string.Empty;

    /// <summary>
    /// The review justification, if available
    /// </summary>
    [JsonPropertyName("ReviewJustification")]
    public string ReviewJustification { get; set; } = string.Empty;

    /// <summary>
    /// Who cancelled/deleted the request, if available
    /// </summary>
    [JsonPropertyName("CancelledBy")]
    public string CancelledBy { get; set; } = string.Empty;

    /// <summary>
    /// The cancellation reason, if available
    /// </summary>
    [JsonPropertyName("DeletionReason")]
    public string DeletionReason { get; set; } = string.Empty;

    /// <summary>
    /// The authentication type used
    /// </summary>
    [JsonPropertyName("AuthType")]
    public string AuthType { get; set; } = string.Empty;

    /// <summary>
    /// The authenticated actor GUID
    /// </summary>
    [JsonPropertyName("ActorID")]
    public string ActorID { get; set; } = string.Empty;
    
    /// <summary>
    /// .NET Constructor is used by the system when deserializing this object
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenRequestSIEMEvent() { }

    /// <summary>
    /// .NET Constructor 
    /// </summary>
    public ShieldSecurityTokenRequestSIEMEvent(string eventName,
                                               int eventID,
                                               DBShieldSecurityTokenRequest securityTokenRequest,
                                               string authType,
                                               string actorID,
                                               DateTimeOffset eventDate)
    {
        // The event name must be non-blank, or this throws. Other string arguments such as
        // authType and actorID are not checked.
        ArgumentException.ThrowIfNullOrWhiteSpace(eventName);
        ArgumentNullException.ThrowIfNull(securityTokenRequest);

        EventID = eventID;
        EventName = eventName;
        // Tenant and request identity are copied from the stored request, not taken from the
        // caller, so they always match the record.
        TenantID = securityTokenRequest.TenantID;
        RequestID = securityTokenRequest.RequestID;
        SecurityTokenType = securityTokenRequest.SecurityTokenType;
        Requester = securityTokenRequest.Requester;
        AssignedTo = securityTokenRequest.AssignedTo;
        BehalfSomeone = securityTokenRequest.BehalfSomeone;
        ReasonForRequest = securityTokenRequest.ReasonForRequest;
        // Approved stays nullable here, so an undecided request is sent as null rather than false.
        Approved = securityTokenRequest.Approved;
        Decider = securityTokenRequest.Decider;
        // Optional review and deletion text is turned into empty strings, so these fields are
        // never null in the emitted event.
        ReviewJustification = securityTokenRequest.ReviewJustification ?? string.Empty;
        CancelledBy = securityTokenRequest.DeletedBy ?? string.Empty;
        DeletionReason = securityTokenRequest.DeletionReason ?? string.Empty;
        AuthType = authType;
        ActorID = actorID;
        DateRequested = securityTokenRequest.DateRequested;
        DateDecided = securityTokenRequest.DateDecided;
        // The stored DateDeleted is emitted under the name DateCancelled, matching CancelledBy and
        // DeletionReason.
        DateCancelled = securityTokenRequest.DateDeleted;
        // EventDate is supplied by the caller, so it can differ from the request's own dates.
        EventDate = eventDate;
    }

    /// <summary>
    /// The numeric SIEM event type
    /// </summary>
    [JsonPropertyName("EventID")]
    public int EventID { get; set; }

    /// <summary>
    /// If the security token was requested on someone else's behalf
    /// </summary>
    [JsonPropertyName("BehalfSomeone")]
    public bool BehalfSomeone { get; set; }

    /// <summary>
    /// If the request was approved or denied
    /// </summary>
    [JsonPropertyName("Approved")]
    public bool? Approved { get; set; }

    /// <summary>
    /// The request date
    /// </summary>
    [JsonPropertyName("DateRequested")]
    public DateTimeOffset DateRequested { get; set; }

    /// <summary>
    /// The decision date, if the request was decided
    /// </summary>
    [JsonPropertyName("DateDecided")]
    public DateTimeOffset? DateDecided { get; set; }

    /// <summary>
    /// The cancellation date, if the request was cancelled
    /// </summary>
    [JsonPropertyName("DateCancelled")]
    public DateTimeOffset? DateCancelled { get; set; }

    /// <summary>
    /// The date the event happened
    /// </summary>
    [JsonPropertyName("EventDate")]
    public DateTimeOffset EventDate { get; set; }
}
