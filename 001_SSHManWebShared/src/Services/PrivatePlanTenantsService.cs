/*
 * Stores a plan's allowed tenant IDs as one comma-separated string in TenantsAllowed. Each change
 * splits that string into a list, edits the list and joins it back onto the plan.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static class PrivatePlanTenantsService
{
    private const char TenantIDSeparator = ',';

    public static List<string> GetTenantIDs(string? tenantsAllowed)
    {
        if (string.IsNullOrWhiteSpace(tenantsAllowed))
        {
            return new List<string>();
        }

        // Trims entries and drops empty ones, so " a,,b " yields [a, b].
        return tenantsAllowed.Split(TenantIDSeparator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
    }

    public static APIResultModel AddTenantID(PlanModel plan, string tenantID)
    {
        ArgumentNullException.ThrowIfNull(plan);

        if (!Guid.TryParse(tenantID, out Guid parsedTenantID))
        {
            return new APIResultModel(false, "Please enter a valid tenant ID (GUID)");
        }

        // Guid.ToString() gives the lowercase hyphenated form, so braces or upper case in the
        // input are not stored.
        string normalizedTenantID = parsedTenantID.ToString();
        List<string> tenantIDs = GetTenantIDs(plan.TenantsAllowed);
        // Case-insensitive, so an entry stored in another case still counts as a duplicate.
        if (tenantIDs.Contains(normalizedTenantID, StringComparer.OrdinalIgnoreCase))
        {
            return new APIResultModel(false, "This tenant is already allowed on this plan");
        }

        tenantIDs.Add(normalizedTenantID);
        plan.TenantsAllowed = string.Join(TenantIDSeparator, tenantIDs);
        return new APIResultModel(true);
    }

    public static void RemoveTenantID(PlanModel plan, string tenantID)
    {
        ArgumentNullException.ThrowIfNull(plan);
        ArgumentNullException.ThrowIfNull(tenantID);

        List<string> tenantIDs = GetTenantIDs(plan.TenantsAllowed);
        // Matches the stored text exactly and case-sensitively, without parsing a GUID, so the
        // argument has to be in the form AddTenantID stored.
        tenantIDs.RemoveAll(existingTenantID => existingTenantID == tenantID);
        plan.TenantsAllowed = string.Join(TenantIDSeparator, tenantIDs);
    }
}
