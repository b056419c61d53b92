using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Result of an attested unblock that reports the device serial number and whether the FIDO reset
/// attempt succeeded.
/// </summary>
public class ShieldCompleteUnblockAttestedResponse
{
  [JsonPropertyName("SerialNumber")]
  public string SerialNumber { get; set; } = string.Empty;
  
  /// <summary>
  /// Means the attemptReset call worked on the FIDO security key
  /// </summary>
  [JsonPropertyName("Fido2PinIsPuk")]
  public bool Fido2PinIsPuk { get; set; }

  [JsonConstructor]
  public ShieldCompleteUnblockAttestedResponse() { }
  public ShieldCompleteUnblockAttestedResponse(string serialNumber, bool fido2PinIsPuk)
  {
    SerialNumber = serialNumber;
    Fido2PinIsPuk = fido2PinIsPuk;
  }
}
