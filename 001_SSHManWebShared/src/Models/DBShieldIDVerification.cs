using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents the results of an Intune IDVerification attempt to determine
/// if a user should be eligible to have a smart card and windows hello for business delivered to their 
/// device
/// </summary>
public class DBShieldIDVerification
{
    /// <summary>
    /// The tenant the verification belongs to
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string? TenantID { get; set; }
    /// <summary>
    /// The unique identifier of the ID verification
    /// </summary>
    [JsonPropertyName("ID")]
    public string ID { get; set; } = Guid.NewGuid().ToString();
    /// <summary>
    /// The timestamp the verification record was created
    /// </summary>
    [JsonPropertyName("DateCreated")]
    public DateTimeOffset DateCreated { get; set; } = DateTimeOffset.UtcNow;
    /// <summary>
    /// The first name from the most recent verification
    /// </summary>
    [JsonPropertyName("FirstName")]
    public string? FirstName { get; set; }
    /// <summary>
    /// The last name of the person from the most recent verification
    /// </summary>
    [JsonPropertyName("LastName")]
    public string? LastName { get; set; }
    /// <summary>
    /// The last id document ID verified on
    /// </summary>
    [JsonPropertyName("DocumentID")]
    public string? DocumentID { get; set; }
    /// <summary>
    /// The status of the verification
    /// </summary>
    [JsonPropertyName("Status")]
    public string? Status { get; set; }
    /// <summary>
    /// The primary email of the user
    /// </summary>
    [JsonPropertyName("UserEmail")]
    public string? UserEmail { get; set; }
    /// <summary>
    /// The date the document will expire
    /// </summary>
    [JsonPropertyName("DocumentExpiry")]
    public string? DocumentExpiry { get; set; }
    /// <summary>
    /// The last known Date of birth of the user
    /// </summary>
    [JsonPropertyName("DOB")]
    public string? DOB { get; set; }
    /// <summary>
    /// The last known DocumentCountry of the user
    /// </summary>
    [JsonPropertyName("DocumentCountry")]
    public string? DocumentCountry { get; set; }
    /// <summary>
    /// The authenticity factor of the verified ID document
    /// </summary>
    [JsonPropertyName("IDAuthenticityFactor")]
    public float IDAuthenticityFactor { get; set; }
    /// <summary>
    /// The face match factor of the verification
    /// </summary>
    [JsonPropertyName("FaceMatchFactor")]
    public float FaceMatchFactor { get; set; }
    /// <summary>
    /// Indicates whether the verification has been consumed
    /// </summary>
    [JsonPropertyName("Used")]
    public bool Used { get; set; }
    /// <summary>
    /// Used for JSON deserialization
    /// </summary>
    public DBShieldIDVerification()
    {
    }
    /// <summary>
    /// Used to create an initial record
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="userEmail"></param>
    /// <param name="status"></param>
    /// <param name="documentExpiry"></param>
    public DBShieldIDVerification(string tenantID, string userEmail, string status, string documentExpiry)
    {
        // Only these four fields are set; names, document ID and DOB stay null until a later
        // constructor fills them, and ID and DateCreated keep their initialiser values.
        TenantID = tenantID;
        UserEmail = userEmail;
        Status = status;
        DocumentExpiry = documentExpiry;
    }
    /// <summary>
    /// Used for updating the original with new scanned info
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="userEmail"></param>
    /// <param name="status"></param>
    /// <param name="documentExpiry"></param>
    /// <param name="firstName"></param>
    /// <param name="lastName"></param>
    /// <param name="documentCountry"></param>
    public DBShieldIDVerification(string tenantID, string userEmail, string status, string documentExpiry,
        string firstName,
        string lastName,
        string documentCountry) :
        this(tenantID, userEmail, status, documentExpiry)
    {
        // Chains to the four-argument constructor first, so a fresh ID and a UtcNow timestamp are
        // generated each time; this builds a new record, not an update of an existing one.
        FirstName = firstName;
        LastName = lastName;
        DocumentCountry = documentCountry;
    }
    /// <summary>
    /// Used to finally store a full sent
    /// </summary>
    /// <param name="tenantID"></param>
    /// <param name="userEmail"></param>
    /// <param name="status"></param>
    /// <param name="documentExpiry"></param>
    /// <param name="firstName"></param>
    /// <param name="lastName"></param>
    /// <param name="documentCountry"></param>
    /// <param name="documentID"></param>
    /// <param name="dob"></param>
    public DBShieldIDVerification(string tenantID, string userEmail, string status, string documentExpiry,
        string firstName,
        string lastName,
        string documentCountry,
        string documentID, string dob) :
        this(
            tenantID, userEmail, status, documentExpiry, firstName, lastName, documentCountry
            )
    {
        // Chains through both shorter constructors, so every field except the two factors and Used
        // is set; those keep their defaults of 0, 0 and false.
        DocumentID = documentID;
        DOB = dob;
    }
}
