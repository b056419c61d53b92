using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Adds the old and new PUK to the unblock-options request. The base constructor sets user, serial
/// number and authentication type.
/// </summary>
public class ShieldCompleteUnblockRequest : ShieldGetUnblockOptionsRequest
{
  /// <summary>
  /// Hex string will not be exposed in the form, just a password box. Customer already knows the code (as displayed on the device), so having a set dropdown of possibilities doesn't make sense.
  /// Pass in as-is because it's a hex string, and already matches the form
  /// </summary>
  [JsonPropertyName("OldPuk")]
  public string OldPuk { get; set; } = string.Empty;

  /// <summary>
  /// On-the-fly generated. Pooling is not supported, so no IsActive or Assigned flag.
  /// </summary>
  [JsonPropertyName("NewPuk")]
  public string NewPuk { get; set; } = string.Empty;

  [JsonConstructor]
  public ShieldCompleteUnblockRequest()
  { 
  }

  /// <summary>
  /// MFA is the default authentication type, as it is for the base request.
  /// </summary>
  public ShieldCompleteUnblockRequest(string userName, string serialNumber, string oldPuk, string newPuk,
    IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA) : base(userName, serialNumber, authenticationType)
  {
    OldPuk = oldPuk;
    NewPuk = newPuk;
  }
}
