/*
 * Flattens three kinds of database rows into one JSON payload for SIEM webhooks, with one
 * constructor per event shape: an unblock request, a credential retrieval audit, and a PUK-change
 * attempt that either succeeded or failed. Each public constructor fixes EventID and EventName and
 * copies only the fields its shape uses. Every other string stays empty, and every other bool or
 * number keeps its default. The two PUK-change constructors chain into one private constructor
 * that does the shared copying, and the failure variant then adds LockedOut and FailedAttempts.
 * System.Text.Json uses the parameterless constructor when reading a payload back.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// A security token unblock event sent to SIEM webhooks.
/// </summary>
public class ShieldSecurityTokenUnblockSIEMEvent
{
    /// <summary>The event schema identifier this payload follows.</summary>
    [JsonPropertyName("EventName")]
    public string EventName { get; set; } = string.Empty;

    [JsonPropertyName("TenantID")]
    public string TenantID { get; set; } = string.Empty;

    [JsonPropertyName("RequestID")]
    public string RequestID { get; set; } = string.Empty;

    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("SecurityTokenType")]
    public string SecurityTokenType { get; set; } = string.Empty;

    [JsonPropertyName("AssignedAlias")]
    public string AssignedAlias { get; set; } = string.Empty;

    [JsonPropertyName("Requester")]
    public string Requester { get; set; } = string.Empty;

    [JsonPropertyName("Decider")]
    public string Decider { get; set; } = string.Empty;

    [JsonPropertyName("CredentialType")]
    public string CredentialType { get; set; } = string.Empty;

    [JsonPropertyName("AttestationCert")]
    public string AttestationCert { get; set; } = string.Empty;

    [JsonPropertyName("SlotAttestationCert")]
    public string SlotAttestationCert { get; set; } = string.Empty;

    [JsonPropertyName("AuthType")]
    public string AuthType { get; set; } = string.Empty;

    [JsonPropertyName("ActorID")]
    public string ActorID { get; set; } = string.Empty;

    [JsonPropertyName("ActorName")]
    public string ActorName { get; set; } = string.Empty;

    /// <summary>
    /// Leaves every property at its initializer for deserialization: empty strings, false, 0 and a
    /// default EventDate.
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenUnblockSIEMEvent() { }

    /// <summary>
    /// Builds an event for the <c>CyretroSecurityTokenUnblockRequested</c>
    /// shape from the unblock request row.
    /// </summary>
    public ShieldSecurityTokenUnblockSIEMEvent(
        DBShieldSecurityTokenUnblockRequest unblockRequest,
        string authType,
        string actorID
    )
    {
        // Throws before any property is set. authType and actorID are copied without a check, so a
        // null there is stored as null rather than as empty.
        ArgumentNullException.ThrowIfNull(unblockRequest, nameof(unblockRequest));

        EventID = 14;
        EventName = "CyretroSecurityTokenUnblockRequested";
        TenantID = unblockRequest.TenantID;
        RequestID = unblockRequest.RequestID;
        SerialNumber = unblockRequest.SerialNumber;
        SecurityTokenType = unblockRequest.SecurityTokenType;
        // Requester and Decider fall back to empty when the row holds null, while RequestID,
        // TenantID and the other strings are copied as they are.
        Requester = unblockRequest.Requester ?? string.Empty;
        // Only this constructor sets Approved, so the other shapes always send false.
        Approved = unblockRequest.Approved;
        Decider = unblockRequest.Decider ?? string.Empty;
        AuthType = authType;
        ActorID = actorID;
        // The event time is the row's request time, not the moment the event is built.
        EventDate = unblockRequest.DateRequested;
    }

    /// <summary>
    /// Builds an event for the <c>CyretroSecurityTokenUnblockCredentialsRetrieved</c>
    /// shape from a freshly recorded credential retrieval audit row.
    /// </summary>
    public ShieldSecurityTokenUnblockSIEMEvent(
        DBShieldPUKRetrievalAudit audit,
        DBShieldSecurityToken securityToken,
        string authType,
        string requestID,
        UnblockCredentialType credentialType
    )
    {
        ArgumentNullException.ThrowIfNull(audit, nameof(audit));
        ArgumentNullException.ThrowIfNull(securityToken, nameof(securityToken));

        EventID = 16;
        EventName = "CyretroSecurityTokenUnblockCredentialsRetrieved";
        TenantID = audit.TenantID;
        RequestID = requestID ?? string.Empty;
        SerialNumber = audit.SerialNumber;
        SecurityTokenType = securityToken.SecurityTokenType;
        // In this shape the alias comes from the token row, whereas the PUK-change shapes take it
        // from the audit row.
        AssignedAlias = securityToken.AssignedAlias;
        // Stored as the enum member name, not its numeric value.
        CredentialType = credentialType.ToString();
        AuthType = authType;
        // The actor is the audit row's owner, and ActorName is filled only by this shape and the
        // PUK-change shapes.
        ActorID = audit.OwnerID;
        ActorName = audit.OwnerFriendlyName;
        EventDate = audit.DateAccessed;
    }

    /// <summary>
    /// Builds an event for the <c>CyretroSecurityTokenUnblockCompleted</c>
    /// shape from a successfully recorded PUK-change attempt audit row.
    /// </summary>
    public ShieldSecurityTokenUnblockSIEMEvent(
        DBShieldPUKChangedAudit attempt,
        DBShieldSecurityToken securityToken,
        string requestID
    ) : this(17, "CyretroSecurityTokenUnblockCompleted", attempt, securityToken, requestID) { }

    /// <summary>
    /// Builds an event for the <c>CyretroSecurityTokenUnblockCompletionFailed</c>
    /// shape from a failed PUK-change attempt audit row.  Carries the
    /// <see cref="LockedOut"/> / <see cref="FailedAttempts"/> fields that the
    /// success and credential-retrieved shapes do not.
    /// </summary>
    public ShieldSecurityTokenUnblockSIEMEvent(
        DBShieldPUKChangedAudit attempt,
        DBShieldSecurityToken securityToken,
        string requestID,
        bool lockedOut,
        int failedAttempts
    ) : this(18, "CyretroSecurityTokenUnblockCompletionFailed", attempt, securityToken, requestID)
    {
        // Runs after the private constructor has filled the shared fields, so these two values are
        // the only difference from the success shape.
        LockedOut = lockedOut;
        FailedAttempts = failedAttempts;
    }

    /// <summary>
    /// Shared body for both PUK-change shapes. It takes AuthType and the actor from the audit row
    /// instead of from parameters, and it is the only path that fills the attestation certificates.
    /// </summary>
    private ShieldSecurityTokenUnblockSIEMEvent(
        int eventID,
        string eventName,
        DBShieldPUKChangedAudit attempt,
        DBShieldSecurityToken securityToken,
        string requestID
    )
    {
        ArgumentNullException.ThrowIfNull(attempt, nameof(attempt));
        ArgumentNullException.ThrowIfNull(securityToken, nameof(securityToken));

        EventID = eventID;
        EventName = eventName;
        TenantID = attempt.TenantID;
        // A null request ID becomes empty, as in the credential-retrieval shape.
        RequestID = requestID ?? string.Empty;
        SerialNumber = attempt.SerialNumber;
        SecurityTokenType = securityToken.SecurityTokenType;
        AssignedAlias = attempt.AssignedAlias;
        AttestationCert = attempt.AttestationCert;
        SlotAttestationCert = attempt.SlotAttestationCert;
        AuthType = attempt.AuthType;
        ActorID = attempt.ActorID;
        ActorName = attempt.ActorName;
        // The event time is when the PUK change was recorded.
        EventDate = attempt.DateChanged;
    }

    [JsonPropertyName("EventID")]
    public int EventID { get; set; }

    [JsonPropertyName("Approved")]
    public bool Approved { get; set; }

    [JsonPropertyName("LockedOut")]
    public bool LockedOut { get; set; }

    [JsonPropertyName("FailedAttempts")]
    public int FailedAttempts { get; set; }

    [JsonPropertyName("EventDate")]
    public DateTimeOffset EventDate { get; set; }
}
