/*
 * Seven audit log categories, numbered 0 to 6 in declaration order.
 */
namespace SSHManWeb.Shared.Models
{
    public enum ShieldIdentityAuditLogCategory
    {
        SecurityTokens,
        Requests,
        Certificates,
        Passkeys,
        Unblocks,
        Resets,
        IDVerifications
    }
}
