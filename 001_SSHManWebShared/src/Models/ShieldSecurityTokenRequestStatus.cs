/*
 * Five request statuses; NeedsApproval is 0, the default for unset values.
 */
namespace SSHManWeb.Shared.Models
{
public enum ShieldSecurityTokenRequestStatus
{
    NeedsApproval,
    NeedsSecurityToken,
    Assigned,
    Denied,
    Deleted
}
}
