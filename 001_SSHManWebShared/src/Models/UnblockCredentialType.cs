/*
 * Two unblock credential kinds: Puk is 0 and ManagementKey is 1.
 */
namespace SSHManWeb.Shared.Models
{
public enum UnblockCredentialType
{
    Puk,
    ManagementKey
}
}
