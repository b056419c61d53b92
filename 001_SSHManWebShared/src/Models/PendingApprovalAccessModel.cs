/*
 * Flattens a stored access request into a pending-approval view. Several fields change name on the
 * way: RequestDate becomes RequestTime, RequestorFriendlyName becomes Requestor, and
 * HoursRequested becomes TimeRequested.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
    public class PendingApprovalAccessModel
    {
        public PendingApprovalAccessModel()
        {

        }
        public PendingApprovalAccessModel(DBAccessRequestModel dBAccessRequest)
        {
            RequestId = dBAccessRequest.RequestId;
            RequestTime = dBAccessRequest.RequestDate;
            Requestor = dBAccessRequest.RequestorFriendlyName;
            LinuxPrincipal = dBAccessRequest.LinuxPrincipal;
            Sudo = dBAccessRequest.Sudo;
            // The policy ID shown is the request's grandparent policy ID, not a direct policy ID.
            PolicyID = dBAccessRequest.GrandparentPolicyID;
            PolicyName = dBAccessRequest.PolicyName;
            PolicyType = dBAccessRequest.PolicyType;
            TimeRequested = dBAccessRequest.HoursRequested;
        }

        public string RequestId { get; set; }
        public DateTime RequestTime { get; set; }
        public string Requestor { get; set; }
        public string LinuxPrincipal { get; set; }
        public bool Sudo { get; set; }
        public string PolicyID { get; set; }
        public string PolicyName { get; set; }
        public string PolicyType { get; set; }
        public int TimeRequested { get; set; }
    }
}
