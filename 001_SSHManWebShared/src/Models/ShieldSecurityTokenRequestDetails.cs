using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// View-model representing a security token request for client UI
/// </summary>
public class ShieldSecurityTokenRequestDetails
{
    /// <summary>
    /// ID of the request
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
    /// The full name of the recipient
    /// </summary>
    [JsonPropertyName("FullName")]
    public string FullName { get; set; } = string.Empty;

    /// <summary>
    /// The shipping address
    /// </summary>
    [JsonPropertyName("Address")]
    public string Address { get; set; } = string.Empty;

    /// <summary>
    /// The shipping city
    /// </summary>
    [JsonPropertyName("City")]
    public string City { get; set; } = string.Empty;

    /// <summary>
    /// The shipping state
    /// </summary>
    [JsonPropertyName("State")]
    public string State { get; set; } = string.Empty;

    /// <summary>
    /// The shipping country
    /// </summary>
    [JsonPropertyName("Country")]
    public string Country { get; set; } = string.Empty;

    /// <summary>
    /// The shipping zip code
    /// </summary>
    [JsonPropertyName("ZipCode")]
    public string ZipCode { get; set; } = string.Empty;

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
    /// The serial number of the assigned security token, if any
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// .NET Constructor is used by the system when deserializing this object
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenRequestDetails() { }

    /// <summary>
    /// .NET Constructor
    /// </summary>
    public ShieldSecurityTokenRequestDetails(DBShieldSecurityTokenRequest securityTokenRequest,
                                             bool canReview)
    {
        ArgumentNullException.ThrowIfNull(securityTokenRequest);
    
        RequestID = securityTokenRequest.RequestID;
        // Status is set before CanReview because the next line reads it. If the two are swapped,
        // CanReview always sees the default status and gives the wrong answer.
        Status = GetStatus(securityTokenRequest);
        // A caller's review right only counts while the request is still awaiting a decision.
        // Deleted, denied and already-approved requests always get CanReview false, even for a
        // reviewer.
        CanReview = canReview && Status == ShieldSecurityTokenRequestStatus.NeedsApproval;
        SecurityTokenType = securityTokenRequest.SecurityTokenType;
        Requester = securityTokenRequest.Requester;
        AssignedTo = securityTokenRequest.AssignedTo;
        BehalfSomeone = securityTokenRequest.BehalfSomeone;
        FullName = securityTokenRequest.FullName;
        Address = securityTokenRequest.Address;
        City = securityTokenRequest.City;
        State = securityTokenRequest.State;
        Country = securityTokenRequest.Country;
        ZipCode = securityTokenRequest.ZipCode;
        PickupInOffice = securityTokenRequest.PickupInOffice;
        ReasonForRequest = securityTokenRequest.ReasonForRequest;
        Decider = securityTokenRequest.Decider;
        DateRequested = securityTokenRequest.DateRequested;
        DateDecided = securityTokenRequest.DateDecided;
        // A missing serial number becomes an empty string, so the UI never gets null for an
        // unassigned token.
        SerialNumber = securityTokenRequest.SerialNumber ?? string.Empty;
    }

    /// <summary>
    /// Represents the current status of the security token request
    /// </summary>
    [JsonPropertyName("Status")]
    public ShieldSecurityTokenRequestStatus Status { get; set; }

    /// <summary>
    /// If the authenticated user can review the request
    /// </summary>
    [JsonPropertyName("CanReview")]
    public bool CanReview { get; set; }

    /// <summary>
    /// If the UI should allow readers to take actions on this request
    /// </summary>
    [JsonIgnore]
    public bool NeedsReadersAction
    {
        get
        {
            // Readers have work to do in two cases: a pending request they may review, or an
            // approved request that has no token assigned yet. Deleted, denied and assigned
            // requests never need reader action.
            return CanReview || Status == ShieldSecurityTokenRequestStatus.NeedsSecurityToken;
        }
    }

    /// <summary>
    /// If the security token is being requested on someone else's behalf
    /// </summary>
    [JsonPropertyName("BehalfSomeone")]
    public bool BehalfSomeone { get; set; }

    /// <summary>
    /// If the security token will be picked up in the office
    /// </summary>
    [JsonPropertyName("PickupInOffice")]
    public bool PickupInOffice { get; set; }

    /// <summary>
    /// The date the request was made
    /// </summary>
    [JsonPropertyName("DateRequested")]
    public DateTimeOffset DateRequested { get; set; }

    /// <summary>
    /// The date the request was decided
    /// </summary>
    [JsonPropertyName("DateDecided")]
    public DateTimeOffset? DateDecided { get; set; }

    /// <summary>
    /// Returns the current status of the request
    /// </summary>
    private static ShieldSecurityTokenRequestStatus GetStatus(DBShieldSecurityTokenRequest securityTokenRequest)
    {
        // Flags for the current request status
        bool deleted = securityTokenRequest.Deleted ?? false;
        // A null Approved means no decision has been recorded yet. It is treated as awaiting
        // approval, not as denied.
        bool needsApproval = securityTokenRequest.Approved == null;
        // This only holds for an explicit false. A null Approved never counts as denied.
        bool denied = securityTokenRequest.Approved != null && securityTokenRequest.Approved == false;

        // Returns the current status of the request
        if (deleted == true)
        {
            // Deletion is checked first, so a deleted request reports Deleted whatever its
            // approval or serial number. A null Deleted flag counts as not deleted.
            return ShieldSecurityTokenRequestStatus.Deleted;
        }
        else if (needsApproval == true)
        {
            // An undecided request reports NeedsApproval even if a serial number is already set.
            return ShieldSecurityTokenRequestStatus.NeedsApproval;
        }
        else if (denied == true)
        {
            // The remaining checks only run for approved requests, with Approved equal to true.
            return ShieldSecurityTokenRequestStatus.Denied;
        }
        else if (string.IsNullOrEmpty(securityTokenRequest.SerialNumber))
        {
            // An approved request with a null or empty serial number is still waiting for a token
            // to be assigned.
            return ShieldSecurityTokenRequestStatus.NeedsSecurityToken;
        }
        else
        {
            // An approved request with a non-empty serial number is the only path to Assigned.
            return ShieldSecurityTokenRequestStatus.Assigned;
        }
    }
}
