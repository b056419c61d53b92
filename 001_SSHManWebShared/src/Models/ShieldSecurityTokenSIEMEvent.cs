using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// SIEM event emit view-model containing event-specific security token data
/// </summary>
public class ShieldSecurityTokenSIEMEvent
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
    /// The security token lifecycle action
    /// </summary>
    [JsonPropertyName("Action")]
    public string Action { get; set; } = string.Empty;

    /// <summary>
    /// The security token manufacturer serial number
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// The type of security token affected by the event
    /// </summary>
    [JsonPropertyName("SecurityTokenType")]
    public string SecurityTokenType { get; set; } = string.Empty;

    /// <summary>
    /// The alias assigned to the security token
    /// </summary>
    [JsonPropertyName("AssignedAlias")]
    public string AssignedAlias { get; set; } = string.Empty;

    /// <summary>
    /// The domain ending assigned to this security token
    /// </summary>
    [JsonPropertyName("AssignedDomainEnding")]
    public string AssignedDomainEnding { get; set; } = string.Empty;

    /// <summary>
    /// The username the event is related to, if applicable
    /// </summary>
    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    /// <summary>
    /// The user object ID the event is related to, if applicable
    /// </summary>
    [JsonPropertyName("UserObjectID")]
    public string UserObjectID { get; set; } = string.Empty;

    /// <summary>
    /// The main user object ID the event is related to, if applicable
    /// </summary>
    [JsonPropertyName("MainAccountObjectID")]
    public string MainAccountObjectID { get; set; } = string.Empty;

    /// <summary>
    /// The domain ID the event is related to, if applicable
    /// </summary>
    [JsonPropertyName("DomainID")]
    public string DomainID { get; set; } = string.Empty;

    /// <summary>
    /// The tenant ID authenticated for the event, if applicable
    /// </summary>
    [JsonPropertyName("RequesterTenantID")]
    public string RequesterTenantID { get; set; } = string.Empty;

    /// <summary>
    /// The authentication type used for the event
    /// </summary>
    [JsonPropertyName("AuthType")]
    public string AuthType { get; set; } = string.Empty;

    /// <summary>
    /// The authenticated actor GUID
    /// </summary>
    [JsonPropertyName("ActorID")]
    public string ActorID { get; set; } = string.Empty;

    /// <summary>
    /// The authenticated actor name
    /// </summary>
    [JsonPropertyName("ActorName")]
    public string ActorName { get; set; } = string.Empty;

    /// <summary>
    /// The attestation certificate, if available
    /// </summary>
    [JsonPropertyName("AttestationCert")]
    public string AttestationCert { get; set; } = string.Empty;

    /// <summary>
    /// The slot attestation certificate, if available
    /// </summary>
    [JsonPropertyName("SlotAttestationCert")]
    public string SlotAttestationCert { get; set; } = string.Empty;

    /// <summary>
    /// The FIDO2 challenge ID, if applicable
    /// </summary>
    [JsonPropertyName("ChallengeID")]
    public string ChallengeID { get; set; } = string.Empty;

    /// <summary>
    /// The FIDO2 challenge reason, if applicable
    /// </summary>
    [JsonPropertyName("Reason")]
    public string Reason { get; set; } = string.Empty;

    /// <summary>
    /// The registered FIDO2 passkey ID, if applicable
    /// </summary>
    [JsonPropertyName("RegisteredPasskeyID")]
    public string RegisteredPasskeyID { get; set; } = string.Empty;

    /// <summary>
    /// The smart card certificate serial number, if applicable
    /// </summary>
    [JsonPropertyName("CertificateSerialNumber")]
    public string CertificateSerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// The issued certificate PEM, if applicable
    /// </summary>
    [JsonPropertyName("Certificate")]
    public string Certificate { get; set; } = string.Empty;

    /// <summary>
    /// The smart card PIV key slot, if applicable
    /// </summary>
    [JsonPropertyName("KeySlot")]
    public string KeySlot { get; set; } = string.Empty;

    /// <summary>
    /// The issuing certificate authority name, if applicable
    /// </summary>
    [JsonPropertyName("CAName")]
    public string CAName { get; set; } = string.Empty;

    /// <summary>
    /// The certificate agent URL, if applicable
    /// </summary>
    [JsonPropertyName("AgentURL")]
    public string AgentURL { get; set; } = string.Empty;

    /// <summary>
    /// The certificate revocation reason, if applicable
    /// </summary>
    [JsonPropertyName("RevocationReason")]
    public string RevocationReason { get; set; } = string.Empty;

    /// <summary>
    /// The registration batch ID, if applicable
    /// </summary>
    [JsonPropertyName("RegistrationID")]
    public string RegistrationID { get; set; } = string.Empty;

    /// <summary>
    /// The batch of security tokens registered by this event
    /// </summary>
    [JsonPropertyName("SecurityTokens")]
    public List<ShieldRegisteredSecurityToken> SecurityTokens { get; set; } = [];

    /// <summary>
    /// The replayed attestation serial number
    /// </summary>
    [JsonPropertyName("ReplayedAttestation")]
    public string ReplayedAttestation { get; set; } = string.Empty;

    /// <summary>
    /// The original security token that first used the attestation
    /// </summary>
    [JsonPropertyName("FirstUsedSerialNumber")]
    public string FirstUsedSerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// .NET Constructor is used by the system when deserializing this object
    /// </summary>
    [JsonConstructor]
    public ShieldSecurityTokenSIEMEvent() { }

    /// <summary>
    /// .NET Constructor from a changed audit record
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(DBShieldSecurityTokenChangedAudit audit)
    {
        // Each constructor sets only the fields that belong to its event kind. All other strings
        // stay empty and all other flags stay false.
        ArgumentNullException.ThrowIfNull(audit);

        // For audit-based events the numeric type comes from the stored record, while the name is
        // a fixed literal. The two must be kept consistent by whoever writes the record.
        EventID = audit.EventID;
        EventName = "CyretroSecurityTokenChanged";
        TenantID = audit.TenantID;
        Action = audit.Action;
        SerialNumber = audit.SerialNumber;
        SecurityTokenType = audit.SecurityTokenType;
        AssignedAlias = audit.AssignedAlias;
        AssignedDomainEnding = audit.AssignedDomainEnding;
        Attested = audit.Attested;
        AttestationCert = audit.AttestationCert;
        SlotAttestationCert = audit.SlotAttestationCert;
        // The actor fields are filled from ChangedBy and ChangedByFriendlyName, so consumers see
        // one actor shape across all event kinds.
        ActorID = audit.ChangedBy;
        ActorName = audit.ChangedByFriendlyName;
        EventDate = audit.DateChanged;
    }

    /// <summary>
    /// .NET Constructor from a registration batch
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(UserInfoFromClaimsModel userInfo,
                                        string registrationID,
                                        int part,
                                        int partCount,
                                        List<ShieldRegisteredSecurityToken> securityTokens)
    {
        // registrationID is not null-checked, but userInfo and the token list must be non-null.
        ArgumentNullException.ThrowIfNull(userInfo);
        ArgumentNullException.ThrowIfNull(securityTokens);

        // Registration events get both their numeric type and their name fixed here, not taken
        // from a record.
        EventID = (int)SIEMTypeEnum.CyretroSecurityTokensRegistered;
        EventName = "CyretroSecurityTokensRegistered";
        TenantID = userInfo.TenantId;
        Action = "Register Security Token";
        ActorID = userInfo.UserGuid;
        ActorName = userInfo.UserName;
        RegistrationID = registrationID;
        // A large registration may be split across several events. Part is one-based and PartCount
        // is the total, so part 2 of 3 carries Part 2 and PartCount 3. The shared RegistrationID
        // ties the parts together.
        Part = part;
        PartCount = partCount;
        // The list is assigned by reference, not copied. Changes the caller makes afterwards will
        // show up in this event.
        SecurityTokens = securityTokens;
        // The count is captured at construction time. If the list is changed later, the count can
        // differ from the list's length.
        SecurityTokenCount = securityTokens.Count;
        // The time is stamped at construction in UTC, not taken from the registration itself.
        EventDate = DateTimeOffset.UtcNow;
    }

    /// <summary>
    /// .NET Constructor from a reset audit record
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(DBShieldSecurityTokenResetAudit audit)
    {
        ArgumentNullException.ThrowIfNull(audit);

        EventID = audit.EventID;
        EventName = "CyretroSecurityTokenReset";
        TenantID = audit.TenantID;
        SerialNumber = audit.SerialNumber;
        AssignedAlias = audit.AssignedAlias;
        SmartCardReset = audit.SmartCardReset;
        Fido2Reset = audit.Fido2Reset;
        ManagementKeyRegistered = audit.ManagementKeyRegistered;
        PukEscrowed = audit.PukEscrowed;
        Attested = audit.Attested;
        AttestationCert = audit.AttestationCert;
        SlotAttestationCert = audit.SlotAttestationCert;
        AuthType = audit.AuthType;
        // For resets the actor is the user who performed the reset, and the event date is the
        // reset date.
        ActorID = audit.ResetBy;
        ActorName = audit.ResetByFriendlyName;
        EventDate = audit.DateReset;
    }

    /// <summary>
    /// .NET Constructor from a FIDO2 challenge audit record
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(DBShieldFIDO2ChallengeAudit audit)
    {
        ArgumentNullException.ThrowIfNull(audit);

        EventID = audit.EventID;
        EventName = "CyretroFIDO2ChallengeRequested";
        TenantID = audit.TenantID;
        // The audit record's own ID serves as the challenge ID.
        ChallengeID = audit.AuditID;
        Reason = audit.Reason;
        UserName = audit.UserName;
        AuthType = audit.AuthType;
        // FIDO2 and certificate records store the actor as an auth GUID. It is mapped into the
        // common ActorID field.
        ActorID = audit.AuthGUID;
        EventDate = audit.DateRequested;
    }

    /// <summary>
    /// .NET Constructor from a FIDO2 registration audit record
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(DBShieldFIDO2KeyRegistrationAudit audit)
    {
        ArgumentNullException.ThrowIfNull(audit);

        EventID = audit.EventID;
        EventName = "CyretroFIDO2KeyRegistered";
        TenantID = audit.TenantID;
        SerialNumber = audit.SecurityTokenSerialNumber;
        UserName = audit.UserName;
        UserObjectID = audit.UserObjectID;
        DomainID = audit.DomainID;
        RequesterTenantID = audit.RequesterTenantID;
        RegisteredPasskeyID = audit.RegisteredPasskeyID;
        AttestationCert = audit.AttestationCert;
        SlotAttestationCert = audit.SlotAttestationCert;
        AuthType = audit.AuthType;
        ActorID = audit.AuthGUID;
        EventDate = audit.RequestDate;
    }

    /// <summary>
    /// .NET Constructor from a smart card certificate issuance audit record
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(DBShieldSmartCardCertificate certificate)
    {
        ArgumentNullException.ThrowIfNull(certificate);

        EventID = certificate.EventID;
        EventName = "CyretroSmartCardCertificateIssued";
        TenantID = certificate.TenantID;
        SerialNumber = certificate.SecurityTokenSerialNumber;
        UserName = certificate.UserName;
        UserObjectID = certificate.UserObjectID;
        MainAccountObjectID = certificate.MainAccountObjectID;
        DomainID = certificate.DomainID;
        RequesterTenantID = certificate.RequesterTenantID;
        CertificateSerialNumber = certificate.CertificateSerialNumber;
        Certificate = certificate.Certificate;
        KeySlot = certificate.KeySlot;
        ServerHeldKey = certificate.ServerHeldKey;
        CAName = certificate.CAName;
        AgentURL = certificate.AgentURL;
        // The certificate's ExpiryDate is renamed CertificateExpiryDate so it cannot be confused
        // with EventDate.
        CertificateExpiryDate = certificate.ExpiryDate;
        Revoked = certificate.Revoked;
        RevocationReason = certificate.RevocationReason;
        Attested = certificate.Attested;
        AttestationCert = certificate.AttestationCert;
        SlotAttestationCert = certificate.SlotAttestationCert;
        AuthType = certificate.AuthType;
        ActorID = certificate.AuthGuid;
        // The event date is the request date of the issuance, not the time this event was built.
        EventDate = certificate.RequestDate;
    }

    /// <summary>
    /// .NET Constructor from a replayed attestation event
    /// </summary>
    public ShieldSecurityTokenSIEMEvent(string tenantID,
                                        string serialNumber,
                                        DBShieldUsedSmartCardCert firstUse,
                                        string attemptedBy,
                                        string attemptedByFriendlyName,
                                        string authType)
    {
        // Only firstUse is null-checked. The other strings are copied as they are.
        ArgumentNullException.ThrowIfNull(firstUse);

        EventID = (int)SIEMTypeEnum.CyretroSecurityTokenAttestationReplay;
        EventName = "CyretroSecurityTokenAttestationReplay";
        TenantID = tenantID;
        SerialNumber = serialNumber;
        // The certificate serial number reused from the first use goes into ReplayedAttestation.
        // FirstUsedSerialNumber names the token that used it first, while SerialNumber is the
        // token attempting it now.
        ReplayedAttestation = firstUse.CertSerialNumber;
        FirstUsedSerialNumber = firstUse.SecurityTokenSerialNumber;
        AuthType = authType;
        ActorID = attemptedBy;
        ActorName = attemptedByFriendlyName;
        // Replay events have no stored timestamp, so the event is stamped with the current UTC
        // time when it is built.
        EventDate = DateTimeOffset.UtcNow;
    }

    /// <summary>
    /// The numeric SIEM event type
    /// </summary>
    [JsonPropertyName("EventID")]
    public int EventID { get; set; }

    /// <summary>
    /// If an attestation certificate was validated
    /// </summary>
    [JsonPropertyName("Attested")]
    public bool Attested { get; set; }

    /// <summary>
    /// If a smart card reset happened
    /// </summary>
    [JsonPropertyName("SmartCardReset")]
    public bool SmartCardReset { get; set; }

    /// <summary>
    /// If a FIDO2 reset happened
    /// </summary>
    [JsonPropertyName("Fido2Reset")]
    public bool Fido2Reset { get; set; }

    /// <summary>
    /// If a management key was registered
    /// </summary>
    [JsonPropertyName("ManagementKeyRegistered")]
    public bool ManagementKeyRegistered { get; set; }

    /// <summary>
    /// If a PUK was escrowed
    /// </summary>
    [JsonPropertyName("PukEscrowed")]
    public bool PukEscrowed { get; set; }

    /// <summary>
    /// If the certificate was issued with a server-held key
    /// </summary>
    [JsonPropertyName("ServerHeldKey")]
    public bool ServerHeldKey { get; set; }

    /// <summary>
    /// The issued certificate expiry date, if applicable
    /// </summary>
    [JsonPropertyName("CertificateExpiryDate")]
    public DateTimeOffset? CertificateExpiryDate { get; set; }

    /// <summary>
    /// If the certificate was revoked
    /// </summary>
    [JsonPropertyName("Revoked")]
    public bool Revoked { get; set; }

    /// <summary>
    /// The one-based event part number for split event emits
    /// </summary>
    [JsonPropertyName("Part")]
    public int Part { get; set; }

    /// <summary>
    /// The total number of event parts being emitted
    /// </summary>
    [JsonPropertyName("PartCount")]
    public int PartCount { get; set; }

    /// <summary>
    /// The number of security tokens included in this event part
    /// </summary>
    [JsonPropertyName("SecurityTokenCount")]
    public int SecurityTokenCount { get; set; }

    /// <summary>
    /// The date the event happened
    /// </summary>
    [JsonPropertyName("EventDate")]
    public DateTimeOffset EventDate { get; set; }
}
