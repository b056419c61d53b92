/*
 * Unpacks a stored Azure policy change request into typed lists a caller can read. The constructor
 * copies the scalar fields and then parses five text columns. The two owner columns hold
 * semicolon-separated, comma-split entries, which it sorts into RBAC and AAD lists. The three
 * policy columns hold JSON objects joined by the ";np;" marker, and each object is deserialized
 * into a policy model. The lists are initialized where they are declared, so they exist before the
 * constructor body adds to them, and they stay empty when a column is null or whitespace. Required
 * marks the fields that data-annotation validation expects to be set.
 */
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    public class AzPolicyChangeReqModel
    {
        public List<AADObjectModel> AADOwnersToAdd { get; set; } = [];
        public List<AADObjectModel> AzOwnersToAdd { get; set; } = [];
        public List<AADObjectModel> AADOwnersToRemove { get; set; } = [];
        public List<AADObjectModel> AzOwnersToRemove { get; set; } = [];
        public List<AzureApprovalPolicyModel> PoliciesToAdd { get; set; } = [];
        public List<AzureApprovalPolicyModel> PoliciesToRemove { get; set; } = [];
        public List<DBAzApprovalPolicyChangeReqModel> PoliciesToEdit { get; set; } = [];

        public AzPolicyChangeReqModel(DBAzPolicyChangeRequestModel dbRequest)
        {
            RequestId = dbRequest.RequestId;
            DateCreated = dbRequest.DateCreated;
            PolicyId = dbRequest.PolicyId;
            ScopeID = dbRequest.ScopeID;
            ActionPerformed = dbRequest.ActionPerformed;
            RequesterOid = dbRequest.RequesterOid;
            Requester = dbRequest.Requester;
            AutoAddPrincipalstoVMs = dbRequest.AutoAddPrincipalstoVMs;
            NotificationEmail = dbRequest.NotificationEmail;
            TenantId = dbRequest.TenantID;
            NewPolicyName = dbRequest.NewPolicyName;
            NewCAPubKey = dbRequest.NewCAPubKey;
            NewCertType = dbRequest.NewCertType;
            NewNotificationEmail = dbRequest.NewNotificationEmail;

            // Each semicolon-separated entry is split on commas. When its second part equals "RBAC
            // ACL", ignoring case, the first two parts go to AzOwnersToAdd; otherwise they go to
            // AADOwnersToAdd. For example "a,RBAC ACL;b,Group" adds (a, RBAC ACL) to the Az list
            // and (b, Group) to the AAD list, and any parts after the second are dropped.
            if (!String.IsNullOrWhiteSpace(dbRequest.OwnersToAdd))
            {
                var owners = dbRequest.OwnersToAdd.Split(";");
                foreach (var own in owners)
                {
                    if ("RBAC ACL".Equals(own.Split(',')[1], StringComparison.InvariantCultureIgnoreCase))
                    {
                        AzOwnersToAdd.Add(new AADObjectModel(own.Split(',')[0], own.Split(',')[1]));
                    }
                    else
                    {
                        AADOwnersToAdd.Add(new AADObjectModel(own.Split(',')[0], own.Split(',')[1]));
                    }
                }
            }

            // Uses the same split and routing as the owners to add, filling the two removal lists
            // instead.
            if (!String.IsNullOrWhiteSpace(dbRequest.OwnersToRemove))
            {
                var owners = dbRequest.OwnersToRemove.Split(";");
                foreach (var own in owners)
                {
                    if ("RBAC ACL".Equals(own.Split(',')[1], StringComparison.InvariantCultureIgnoreCase))
                    {
                        AzOwnersToRemove.Add(new AADObjectModel(own.Split(',')[0], own.Split(',')[1]));
                    }
                    else
                    {
                        AADOwnersToRemove.Add(new AADObjectModel(own.Split(',')[0], own.Split(',')[1]));
                    }
                }
            }

            if (!String.IsNullOrWhiteSpace(dbRequest.PoliciesToAdd))
            {
                // The ";np;" marker separates serialized policies, so a policy's JSON must not
                // contain that sequence, or it would be cut into pieces that cannot be parsed.
                var policies = dbRequest.PoliciesToAdd.Split(";np;");
                foreach (var policy in policies)
                {
                    PoliciesToAdd.Add(System.Text.Json.JsonSerializer.Deserialize<AzureApprovalPolicyModel>(policy)!);
                }
            }
            if (!String.IsNullOrWhiteSpace(dbRequest.PoliciesToRemove))
            {
                var policies = dbRequest.PoliciesToRemove.Split(";np;");
                foreach (var policy in policies)
                {
                    PoliciesToRemove.Add(System.Text.Json.JsonSerializer.Deserialize<AzureApprovalPolicyModel>(policy)!);
                }
            }
            if (!String.IsNullOrWhiteSpace(dbRequest.PoliciesToEdit))
            {
                var policies = dbRequest.PoliciesToEdit.Split(";np;");
                foreach (var policy in policies)
                {
                    // Edited policies are read as DBAzApprovalPolicyChangeReqModel rather than
                    // AzureApprovalPolicyModel, so this column holds a different JSON shape from
                    // the add and remove columns.
                    PoliciesToEdit.Add(System.Text.Json.JsonSerializer.Deserialize<DBAzApprovalPolicyChangeReqModel>(policy)!);
                }
            }

            // The approval outcome fields are copied last and pass through unchanged, null values
            // included.
            Approver = dbRequest.Approver;
            DateApproved = dbRequest.DateApproved;
            Approved = dbRequest.Approved;
        }

        [Required]
        public string RequestId { get; set; }
        [Required]
        public DateTime DateCreated { get; set; }
        [Required]
        public string PolicyId { get; set; }
        [Required]
        public string ScopeID { get; set; }
        [Required]
        public string ActionPerformed { get; set; }
        [Required]
        public string Requester { get; set; }
        public string RequesterOid { get; set; }
        public string NotificationEmail { get; set; }
        [Required]
        public string TenantId { get; set; }
        public string? NewPolicyName { get; set; }
        public string? NewCAPubKey { get; set; }
        public string? NewCertType { get; set; }
        public string? NewNotificationEmail { get; set; }
        public bool AutoAddPrincipalstoVMs { get; set; }
        public string? Approver { get; set; }
        public DateTime? DateApproved { get; set; }
        public bool? Approved { get; set; }
    }
}
