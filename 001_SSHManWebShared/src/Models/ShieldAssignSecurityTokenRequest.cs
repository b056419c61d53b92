using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Links a security token that was already registered to a site request. The same SecurityToken
/// that was sent to RegisterSecurityToken must be passed back.
/// </summary>
public class ShieldAssignSecurityTokenRequest
{
  /// <summary>
  /// The RequestID is required to determine what site to make the final changes to when your device is on a slower connection, or a user navigates away and back to the page while waiting for their device to respond
  /// </summary>
  [JsonPropertyName("RequestID")]
  public string RequestID { get; set; } = string.Empty;

  /// <summary>
  /// A complete ShieldRegisterSecurityTokenRequest - this should be the same one used in the last RegisterSecurityToken call
  /// </summary>
  [JsonPropertyName("SecurityToken")]
  public ShieldRegisterSecurityTokenRequest SecurityToken { get; set; }

  /// <summary>
  /// If the token send is covered under the unlimited tokens PriceID clause, a tracking number is required to determine which device order it's connected to, if any
  /// </summary>
  [JsonPropertyName("TrackingNumber")]
  public string? TrackingNumber { get; set; }

  /// <summary>
  /// HSPD12 shipments use TrackingNumses as EmployeeIDs. This system will override the OnCard type in the case of conflicting device orders.
  /// </summary>
  [JsonPropertyName("OverrideRequestedSecurityTokenType")]
  public bool OverrideRequestedSecurityTokenType { get; set; }

  [JsonConstructor]
  public ShieldAssignSecurityTokenRequest()
  {
  }

  /// <summary>
  /// trackingNumber and the override flag are optional. Leaving them out gives a null tracking
  /// number and no override of the requested token type.
  /// </summary>
  public ShieldAssignSecurityTokenRequest(string requestID, ShieldRegisterSecurityTokenRequest securityToken, string? trackingNumber = null, bool overrideRequestedSecurityTokenType = false)
  {
    RequestID = requestID;
    SecurityToken = securityToken;
    TrackingNumber = trackingNumber;
    OverrideRequestedSecurityTokenType = overrideRequestedSecurityTokenType;
  }
}
