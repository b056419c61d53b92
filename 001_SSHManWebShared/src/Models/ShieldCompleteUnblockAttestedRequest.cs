using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// The attested form sends the two attestation certificate PEMs to the base request and adds the
/// PUKs.
/// </summary>
public class ShieldCompleteUnblockAttestedRequest : ShieldGetUnblockOptionsAttestedRequest
{
  /// <summary>
  /// It's important to keep the separation of two codes here. Security Keys will need to enter the code independently of the Smart Card Slot code, so make sure not to assume anything by using trySetPuk
  /// </summary>
  [JsonPropertyName("OldPuk")]
  public string OldPuk { get; set; } = string.Empty;

  /// <summary>
  /// Field specifically for remembering pins - use this pin in the rule enforcement section
  /// </summary>
  [JsonPropertyName("NewPuk")]
  public string NewPuk { get; set; } = string.Empty;

  [JsonConstructor]
  public ShieldCompleteUnblockAttestedRequest() { }

  /// <summary>
  /// The base class receives the serial number and both attestation PEMs. No user name is passed in
  /// this form.
  /// </summary>
  public ShieldCompleteUnblockAttestedRequest(string serialNumber, string oldPuk, string newPuk,
    string securityTokenAttestationCertificatePem, string slotAttestationCertificatePem) : base(serialNumber,
    securityTokenAttestationCertificatePem, slotAttestationCertificatePem)
  {
    OldPuk = oldPuk;
    NewPuk = newPuk;
  }
}
