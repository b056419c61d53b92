using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Starts token enrollment for a user and device serial number. AuthenticationType decides whether
/// IDToken is carried.
/// </summary>
public class ShieldBeginEnrollmentRequest
{
  /// <summary>
  /// A user account with a row in the platform db.
  /// </summary>
  [JsonPropertyName("UserName")]
  public string UserName { get; set; } = string.Empty;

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
  /// <summary>
  /// After the device is registered, the site will populate with the script to run to set the smart card code. Pass that string back as-is when calling this function.
  /// </summary>
  [JsonPropertyName("SecurityTokenType")]
  public string SecurityTokenType { get; set; } = string.Empty;

  [JsonPropertyName("IDToken")]
  public string IDToken { get; set; } = string.Empty;

  [JsonPropertyName("Fido2TurnedOff")]
  public bool Fido2TurnedOff { get; set; }

  /// <summary>
  /// You need to pre-determine whether the person performing this call is the same as the assigned owner of the hardware token, or if the script is being used to send a device out to someone who is not available to perform the final authentication.
  /// 
  /// SubordinateAuthentication is for admin type calls where the device user is not available to perform the steps on their own.
  /// SSCardSubordinateAuthentication is a special tweak just for making existing support scripts work like before.
  /// ID is for self service cards, requires the ID token from keycard
  /// </summary>
  [JsonPropertyName("AuthenticationType")]
  public IdentityAuthenticationType AuthenticationType { get; set; }

  [JsonConstructor]
  public ShieldBeginEnrollmentRequest()
  { 
  }

  /// <summary>
  /// The default authentication type is MFA. SecurityTokenType and IDToken stay empty.
  /// </summary>
  public ShieldBeginEnrollmentRequest(string userName, string serialNumber, IdentityAuthenticationType authenticationType = IdentityAuthenticationType.MFA)
  {
    UserName = userName;
    SerialNumber = serialNumber;
    AuthenticationType = authenticationType;
  }

  /// <summary>
  /// The shorter constructor runs first, so UserName, SerialNumber and AuthenticationType are set
  /// before the fields below.
  /// </summary>
  public ShieldBeginEnrollmentRequest(string userName, string serialNumber, string securityTokenType, IdentityAuthenticationType authenticationType, string idToken, bool fido2TurnedOff = false) : this(userName, serialNumber, authenticationType)
  {
    SecurityTokenType = securityTokenType;
	  // The ID token is kept only for the ID authentication type. For any other type it is dropped
	  // and becomes an empty string, even if a value was supplied.
	  IDToken = authenticationType == IdentityAuthenticationType.ID
		  ? idToken
		  : string.Empty;
	Fido2TurnedOff = fido2TurnedOff;
  }
} 
