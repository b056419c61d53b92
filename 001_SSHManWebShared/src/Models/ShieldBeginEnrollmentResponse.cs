using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Describes the token's current enrollment state and the slot and policy settings the client must
/// apply.
/// </summary>
public class ShieldBeginEnrollmentResponse
{
  /// <summary>
  /// A device serial number that has previously been registered as active in the platform db.
  /// It's ok to pass a registered serial number for a different user.
  /// It's ok to pass a serial number that has been encoded with a different cert than the one being used to call the API.
  /// 
  /// An error will come back if the USB device is not plugged in.
  /// It will lock the USB device to the API, so the user will not be able to operate the PIV applet from OOB tool or ssh tool or Putty
  /// </summary>
  [JsonPropertyName("SerialNumber")]
  public string SerialNumber { get; set; } = string.Empty;

  [JsonPropertyName("Registered")]
  public bool Registered { get; set; }
  [JsonPropertyName("IsNew")]
  public bool IsNew { get; set; }
  [JsonPropertyName("SmartCardSet")]
  public bool SmartCardSet { get; set; }
  [JsonPropertyName("Fido2Set")]
  public bool Fido2Set { get; set; }
  [JsonPropertyName("ResetRequired")]
  public bool ResetRequired { get; set; }
  [JsonPropertyName("AttestationRequired")]
  public bool AttestationRequired { get; set; }
  
  /// <summary>
  /// Possibility of more than one key type in the future.
  /// Currently the only type for device management.
  /// </summary>
  [JsonPropertyName("KeyType")]
  public string KeyType { get; set; } = string.Empty;
  /// <summary>
  /// Key pair slot where identity comes from, as a hex string Example: 9A
  /// </summary>
  [JsonPropertyName("KeySlot")]
  public string KeySlot { get; set; } = string.Empty;

  /// <summary>
  /// Only required when using old KeyVersions. Outdated.
  /// </summary>
  [JsonPropertyName("ManagementKey")]
  public string ManagementKey { get; set; }

  [JsonPropertyName("SmartCardEnabled")]
  public bool SmartCardEnabled { get; set; }
  [JsonPropertyName("Fido2Enabled")]
  public bool Fido2Enabled { get; set; }

  [JsonPropertyName("SecondaryCertEnabled")]
  public bool SecondaryCertEnabled { get; set; }
  [JsonPropertyName("SecondaryKeySlot")]
  public string SecondaryKeySlot { get; set; } = string.Empty;
  [JsonPropertyName("UseServerKeyForSecondary")]
  public bool UseServerKeyForSecondary { get; set; }

  [JsonPropertyName("PinPolicy")]
  public string PinPolicy { get; set; } = string.Empty;
  [JsonPropertyName("TouchPolicy")]
  public string TouchPolicy { get; set; } = string.Empty;

  [JsonPropertyName("PinRules")]
  public ShieldPinPolicy PinRules { get; set; } = new ShieldPinPolicy();

  [JsonConstructor]
  public ShieldBeginEnrollmentResponse()
  { 
  }
  
  /// <summary>
  /// securityToken may be null, which means an unregistered device. identityParent must not be
  /// null.
  /// </summary>
  public ShieldBeginEnrollmentResponse(string serialNumber, DBShieldSecurityToken securityToken, string managementKey, bool smartCardEnabled, bool fido2Enabled, string keyType,  string keySlot, bool secondaryCertEnabled, string secondaryKeySlot, bool useServerKeyForSecondary, DBShieldIdentitySubParent identityParent, ShieldPinPolicy pinRules)
  {
    SerialNumber = serialNumber;
    Registered = securityToken != null;
    // An unregistered device is treated as new.
    IsNew = securityToken?.IsNew ?? true;
    // A smart card counts as set only when the stored management key holds non-whitespace text.
    // The FIDO check below follows the same rule for the stored credential.
    SmartCardSet = !string.IsNullOrWhiteSpace(securityToken?.ManagementKey);
    Fido2Set = !string.IsNullOrWhiteSpace(securityToken?.FIDOCred);
    // A reset is needed for a new token, or when no management key is supplied. An empty, non-null
    // key does not force a reset.
    ResetRequired = IsNew || managementKey == null;
    // Attestation is required while the token has no assigned alias. This includes an unregistered
    // token.
    AttestationRequired = string.IsNullOrWhiteSpace(securityToken?.AssignedAlias);
    ManagementKey = managementKey;
    SmartCardEnabled = smartCardEnabled;
    Fido2Enabled = fido2Enabled;
    KeyType = keyType;
    KeySlot = keySlot;
    SecondaryCertEnabled = secondaryCertEnabled;
    SecondaryKeySlot = secondaryKeySlot;
    UseServerKeyForSecondary = useServerKeyForSecondary;
    PinPolicy = identityParent.PinPolicy;
    TouchPolicy = identityParent.TouchPolicy;
    PinRules = pinRules;
  }
}
