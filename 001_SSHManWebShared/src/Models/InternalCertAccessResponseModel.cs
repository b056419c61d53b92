/*
 * Holds the result of an SSH certificate request, including approval state, policy identity, the
 * user's public key, certificate text and expiry. The parameterless constructor leaves most
 * strings unset for callers to fill. RequestId gets a fresh GUID on every instance.
 */
using System;
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Response model for an SSH certificate access request.
/// </summary>
public class InternalCertAccessResponseModel
{
    public InternalCertAccessResponseModel() { }

    /// <summary>
    /// Constructs an auto-approved response.
    /// </summary>
    public InternalCertAccessResponseModel(string userKey, UserInfoFromClaimsModel userInfoFromClaims, int certlength, string criticalOptions, string certExtensions)
    {
        RequiresApproval = false;
        Sudo = false;
        AccessStatus = "AutoApproved";
        // userInfoFromClaims must be non-null here, because its UserName is read directly.
        Requester = userInfoFromClaims.UserName;
        // Expiry counts from construction time in UTC. A certlength of 8 gives a time eight hours
        // after now, and a negative value gives a time in the past.
        CertExpirtyUTCTime = DateTime.UtcNow.AddHours(certlength);
        CriticalOptions = criticalOptions;
        CertExtensions = certExtensions;
        UserPublicKey = userKey;
    }

    public bool RequiresApproval { get; set; } = false;
    public bool Sudo { get; set; } = false;
    public List<string> Endpoints { get; set; } = new();
    public string? Certificate { get; set; }
    public string? NotificationEmail { get; set; }
    public string? AccessStatus { get; set; }
    public string GrandParentPolicyID { get; set; }
    public string PolicyName { get; set; }
    public string PolicyType { get; set; }
    public string ParentPolicyID { get; set; }
    public string ValidPrincipals { get; set; } = "";
    public string UserPublicKey { get; set; }
    public string AzureScope { get; set; } = "";
    public string RequestId { get; set; } = Guid.NewGuid().ToString();
    public string Requester { get; set; }
    public DateTime CertExpirtyUTCTime { get; set; }
    public string CriticalOptions { get; set; }
    public ulong SerialNumber { get; set; }
    public string CertExtensions { get; set; }
}
