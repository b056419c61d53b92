using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// View-model containing basic information about a security token reset event
/// </summary>
public class ShieldSecurityTokenResetAuditLog
{
    /// <summary>
    /// The manufacturer serial number assigned to the security token
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// The alias assigned to the security token
    /// </summary>
    [JsonPropertyName("AssignedAlias")]
    public string AssignedAlias { get; set; } = string.Empty;

    /// <summary>
    /// The authentication type used when performing the reset
    /// </summary>
    [JsonPropertyName("AuthType")]
    public string AuthType { get; set; } = string.Empty;

    /// <summary>
    /// The user who performed the reset
    /// </summary>
    [JsonPropertyName("ResetBy")]
    public string ResetBy { get; set; } = string.Empty;

    /// <summary>
    /// The name of the user who performed the reset
    /// </summary>
    [JsonPropertyName("ResetByFriendlyName")]
    public string ResetByFriendlyName { get; set; } = string.Empty;

    /// <summary>
    /// .NET Constructor is used by the system when deserializing this object
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenResetAuditLog() { }

    /// <summary>
    /// .NET Constructor
    /// </summary>
    public ShieldSecurityTokenResetAuditLog(DBShieldSecurityTokenResetAudit audit)
    {
        // The audit record is required. Every field below is copied straight from it.
        ArgumentNullException.ThrowIfNull(audit);

        DateReset = audit.DateReset;
        // String fields are copied as they are. If the audit record holds null, that null reaches
        // the view-model and replaces the empty-string defaults.
        SerialNumber = audit.SerialNumber;
        AssignedAlias = audit.AssignedAlias;
        // The reset flags below record each stack and key step separately, so a partial reset can
        // be told apart from a full one.
        SmartCardReset = audit.SmartCardReset;
        Fido2Reset = audit.Fido2Reset;
        ManagementKeyRegistered = audit.ManagementKeyRegistered;
        PukEscrowed = audit.PukEscrowed;
        Attested = audit.Attested;
        AuthType = audit.AuthType;
        ResetBy = audit.ResetBy;
        ResetByFriendlyName = audit.ResetByFriendlyName;
    }
    
    /// <summary>
    /// The date the reset happened
    /// </summary>
    [JsonPropertyName("DateReset")]
    public DateTimeOffset DateReset { get; set; }

    /// <summary>
    /// If the smart card stack was reset
    /// </summary>
    [JsonPropertyName("SmartCardReset")]
    public bool SmartCardReset { get; set; }

    /// <summary>
    /// If the FIDO2 stack was reset
    /// </summary>
    [JsonPropertyName("Fido2Reset")]
    public bool Fido2Reset { get; set; }

    /// <summary>
    /// If a new management key was registered during reset
    /// </summary>
    [JsonPropertyName("ManagementKeyRegistered")]
    public bool ManagementKeyRegistered { get; set; }

    /// <summary>
    /// If a new PUK was escrowed during reset
    /// </summary>
    [JsonPropertyName("PukEscrowed")]
    public bool PukEscrowed { get; set; }

    /// <summary>
    /// If the key attestation chain was validated after the reset
    /// </summary>
    [JsonPropertyName("Attested")]
    public bool Attested { get; set; }
}
