/*
 * Looks up a security token in unassigned Shield inventory by serial number and prefers the type
 * recorded there over the caller's requested type. The type chooser searches the inventory's
 * unassigned list through the serial lookup.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Finds security tokens within unassigned Shield inventory results.
/// </summary>
public static class SecurityTokenInventoryService
{
    public static ShieldInventorySecurityToken FindSecurityToken(List<ShieldInventorySecurityToken> securityTokens, string serialNumber)
    {
        ArgumentNullException.ThrowIfNull(securityTokens);
        ArgumentNullException.ThrowIfNull(serialNumber);

        // List.Find returns the first match, or null when none. The comparison ignores case, so
        // "abc123" matches "ABC123".
        return securityTokens.Find(securityToken =>
            string.Equals(securityToken.SecurityToken.SerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase));
    }

    public static string ChooseTypedSerialNumberSecurityTokenType(
        ShieldSecurityTokenInventoryResponse inventory,
        string serialNumber,
        string requestedSecurityTokenType)
    {
        ArgumentNullException.ThrowIfNull(inventory);
        ArgumentNullException.ThrowIfNull(serialNumber);
        ArgumentNullException.ThrowIfNull(requestedSecurityTokenType);

        // No match yields an empty string, which falls through to the requested type.
        string inventorySecurityTokenType = FindSecurityToken(
            inventory.UnassignedSecurityTokens,
            serialNumber)?.SecurityToken.SecurityTokenType ?? string.Empty;

        // A blank or whitespace-only inventory type also keeps the requested type.
        return string.IsNullOrWhiteSpace(inventorySecurityTokenType)
            ? requestedSecurityTokenType
            : inventorySecurityTokenType;
    }
}
