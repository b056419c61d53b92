using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Determines whether the Shield service principal has Microsoft Graph
/// application permissions for optional synchronous identity lookups.
/// </summary>
public static class ShieldGraphPermissionService
{
    /// <summary>
    /// Returns the Shield Identity Graph application permissions that are
    /// missing from the permissions currently granted to the Shield service
    /// principal.
    /// </summary>
    public static List<string> GetMissingIdentityApplicationPermissions(IEnumerable<string> grantedApplicationPermissions)
    {
        ArgumentNullException.ThrowIfNull(grantedApplicationPermissions);

        HashSet<string> grantedPermissions = new(grantedApplicationPermissions, StringComparer.OrdinalIgnoreCase);
        return AppConstants.ShieldIdentityGraphApplicationPermissions
            .Where(permission => !grantedPermissions.Contains(permission))
            .ToList();
    }
}
