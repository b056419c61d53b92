using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents a decision made when reviewing a security token request
/// </summary>
public class ShieldSecurityTokenRequestReview
{
    /// <summary>
    /// ID of the request being reviewed
    /// </summary>
    [JsonPropertyName("RequestID")]
    public string RequestID { get; set; } = string.Empty;

    /// <summary>
    /// .NET Constructor is used by the system when deserializing this object
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenRequestReview() { }
    
    /// <summary>
    /// .NET Constructor 
    /// </summary>
    /// <param name="requestID">ID of the request</param>
    /// <param name="approved">If the request was approved</param>
    public ShieldSecurityTokenRequestReview(string requestID, bool approved)
    {
        // The request ID is stored as given. No null or format check is made here.
        this.RequestID = requestID;
        this.Approved = approved;
    }

    /// <summary>
    /// .NET Constructor 
    /// </summary>
    /// <param name="requestID">ID of the request</param>
    /// <param name="approved">If the request was approved</param>
    /// <param name="justification">The reason for the decision</param>
    public ShieldSecurityTokenRequestReview(string requestID, bool approved, string justification)
                                            : this(requestID, approved)
    {
        // The justification is set after the chained constructor has already set RequestID and
        // Approved. Without this constructor Justification stays null.
        Justification = justification;
    }

    /// <summary>
    /// Token request was approved or denied?
    /// </summary>
    [JsonPropertyName("Approved")]
    public bool Approved { get; set; }

    /// <summary>
    /// Free-text justification for the review decision
    /// </summary>
    [JsonPropertyName("Justification")]
    public string? Justification { get; set; }
}
