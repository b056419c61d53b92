/*
 * Presents a pending policy change built from either of two stored request types, a group request
 * or a policy change request. Both constructors map DateCreated to RequestTime and Requester to
 * Requestor, and take the policy summary from the caller rather than from the request.
 */
using System;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
    public class PendingPolicyChangeModel
    {
        public PendingPolicyChangeModel()
        {

        }
        public PendingPolicyChangeModel(DBAADGroupRequestModel reqModel, PolicySummaryModel policySummary)
        {
            RequestId = reqModel.RequestId;
            RequestTime = reqModel.DateCreated;
            Requestor = reqModel.Requester;
            ActionPerformed = reqModel.ActionPerformed;
            PolicySummary = policySummary;
        }

        public PendingPolicyChangeModel(DBAzPolicyChangeRequestModel reqModel, PolicySummaryModel policySummary)
        {
            RequestId = reqModel.RequestId;
            RequestTime = reqModel.DateCreated;
            Requestor = reqModel.Requester;
            PolicySummary = policySummary;
            ActionPerformed = reqModel.ActionPerformed;
        }

        public string RequestId { get; set; }
        public DateTime RequestTime { get; set; }
        public string Requestor { get; set; }
        public string ActionPerformed { get; set; }
        public PolicySummaryModel PolicySummary { get; set; }
    }
}
