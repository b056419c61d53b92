using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
/// <summary>
/// Each member maps to the apns-push-type header value in its summary; the lowercase header strings
/// are not the member names.
/// </summary>
public enum ApplePushType
{
    /// <summary>
    /// apns-push-type: alert
    /// </summary>
    Alert,

    /// <summary>
    /// apns-push-type: background
    /// </summary>
    Background,

    /// <summary>
    /// apns-push-type: voip
    /// </summary>
    Voip,

    /// <summary>
    /// apns-push-type: complication
    /// </summary>
    Complication,

    /// <summary>
    /// apns-push-type: fileprovider
    /// </summary>
    FileProvider,

    /// <summary>
    /// apns-push-type: mdm
    /// </summary>
    Mdm,

    /// <summary>
    /// apns-push-type: location
    /// </summary>
    Location,

    /// <summary>
    /// apns-push-type: liveactivity
    /// </summary>
    LiveActivity,

    /// <summary>
    /// apns-push-type: pushtotalk
    /// </summary>
    PushToTalk,
}
}
