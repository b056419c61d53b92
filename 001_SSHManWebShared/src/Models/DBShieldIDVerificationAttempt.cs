using SSHManWeb.Shared.Services;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents an attempt to retrieve an Intune ID Verification for policy execution
/// </summary>
public class DBShieldIDVerificationAttempt
{
    /// <summary>
    /// used as an foreign key to demonstrate what policy is using this
    /// </summary>
    [JsonPropertyName("TenantID")]
    [StringLength(40)]
    public string TenantID { get; set; } = string.Empty;
    /// <summary>
    /// The input data we used to get an Intune ID verification
    /// used to anaylyze bad actors but also used to throttle and force the evaluation to maintain the response back to the person being
    /// evaluted
    /// </summary>
    [JsonPropertyName("AttemptID")]
    [StringLength(40)]
    public string AttemptID { get; set; } = string.Empty;
    /// <summary>
    /// The call ip of the request
    /// </summary>
    [JsonPropertyName("CallerIP")]
    [StringLength(64)]
    public string CallerIP { get; set; } = string.Empty;

    /// <summary>
    /// The azure virtual network that the container is executing on if applicable
    /// </summary>
    [JsonPropertyName("CallerNetwork")]
    [StringLength(64)]
    public string CallerNetwork { get; set; } = string.Empty;

    /// <summary>
    /// The user agent of the calling client
    /// </summary>
    [JsonPropertyName("CallerUserAgent")]
    [StringLength(256)]
    public string CallerUserAgent { get; set; } = string.Empty;

    /// <summary>
    /// The sabitized email that was attempted to be evaluated
    /// </summary>
    [JsonPropertyName("Email")]
    [StringLength(256)]
    public string Email { get; set; } = string.Empty;
    /// <summary>
    /// The domain of the user we were checking
    /// </summary>
    [JsonPropertyName("DomainEnding")]
    [StringLength(256)]
    public string DomainEnding { get; set; } = string.Empty;
    /// <summary>
    /// Allows to see how many attempts the MDM used to pull a user and associates to our policy identity user
    /// </summary>
    [JsonPropertyName("EntraObjectID")]
    [StringLength(40)]
    public string EntraObjectID { get; set; } = string.Empty;
    /// <summary>
    /// Used for MDMs to identify the session of a user when doing authentication so that we can associate what happened
    /// to the person who is being evaluted if the request is throttled
    /// </summary>
    [JsonPropertyName("SessionID")]
    [StringLength(100)]
    public string SessionID { get; set; } = string.Empty;
    /// <summary>
    /// The reason if throttled or failed the reason why
    /// </summary>
    [JsonPropertyName("Outcome")]
    [StringLength(40)]
    public string Outcome { get; set; } = string.Empty;
    /// <summary>
    /// The timestamp of the evaluation
    /// </summary>
    [JsonPropertyName("DateCreated")]
    public DateTimeOffset DateCreated { get; set; } = DateTimeOffset.UtcNow;
    /// <summary>
    /// The default constructor used to rehydrate via JSON deserialization
    /// </summary>
    [JsonConstructor]
    public DBShieldIDVerificationAttempt()
    {
    }
    /// <summary>
    /// Used to create a new attempt
    /// </summary>
    /// <param name="callerIP"></param>
    /// <param name="callerNetwork"></param>
    /// <param name="callerUserAgent"></param>
    /// <param name="email"></param>
    /// <param name="domainEnding"></param>
    /// <param name="dateCreated"></param>
    public DBShieldIDVerificationAttempt(string callerIP, string callerNetwork, string callerUserAgent, string email,
        string domainEnding, DateTimeOffset dateCreated)
    {
        // Each new attempt gets its own GUID; the parameterless constructor leaves AttemptID empty
        // so a deserialized record keeps its stored value.
        AttemptID = Guid.NewGuid().ToString();
        CallerIP = callerIP;
        CallerNetwork = callerNetwork;
        CallerUserAgent = callerUserAgent;
        Email = email;
        DomainEnding = domainEnding;
        // The caller supplies the timestamp, replacing the UtcNow default, so a batch of attempts
        // can share one evaluation time.
        DateCreated = dateCreated;
    }
    /// <summary>
    /// indicates if the attempt is throttled
    /// </summary>
    [JsonPropertyName("Throttled")]
    public bool Throttled { get; set; }
    /// <summary>
    /// Used to flag an attempt as throttled
    /// </summary>
    /// <param name="outcome"></param>
    public void Throttle(string outcome)
    {
        // Sets the outcome before the flag, so a throttled attempt always carries a reason;
        // calling again overwrites the earlier outcome and leaves Throttled true.
        Outcome = outcome;
        Throttled = true;
    }
}
