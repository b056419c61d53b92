/*
 * Stores one support request, filled from the submitted form and the caller's claims. Each new
 * object gets its own key and creation time from its initializers.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models;

public class DBSupportRequest
{
    public DBSupportRequest() { }

    public DBSupportRequest(SupportRequestModel supportReq, UserInfoFromClaimsModel userClaimInfo, int severity)
    {
        SupportQuery = supportReq.SupportQuery;
        Requester = userClaimInfo.UserName;
        TenantID = userClaimInfo.TenantId;
        Severity = severity;
        ContactEmail = supportReq.ContactEmail;
        ContactPhone = supportReq.ContactPhone;
        CallPrefered = supportReq.CallPrefered;
    }

    /// <summary>
    /// A fresh GUID string is generated for every new instance, including objects created through
    /// the parameterless constructor.
    /// </summary>
    [Key]
    public string ReqId { get; set; } = Guid.NewGuid().ToString();

    public string SupportQuery { get; set; }

    public string Requester { get; set; }

    public int Severity { get; set; }

    public string ContactEmail { get; set; }

    public string ContactPhone { get; set; }

    public string TenantID { get; set; }

    public bool CallPrefered { get; set; }

    public bool Resolved { get; set; }

    /// <summary>
    /// DateTime.Now records server local time, not UTC.
    /// </summary>
    public DateTime DateCreated { get; set; } = DateTime.Now;

    public DateTime? DateResolved { get; set; }
}
