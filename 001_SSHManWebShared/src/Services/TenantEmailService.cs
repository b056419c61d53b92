/*
 * Fills placeholders in tenant email bodies and compares tenant ID lists, ignoring case, after
 * trimming.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SSHManWeb.Shared.Services
{
    public static class TenantEmailService
    {
        public static string PersonalizeEmailBody(
            string emailBody,
            string subscriptionID,
            string tenantID,
            string recipientName)
        {
            // string.Replace is ordinal here, so only the exact tokens $SUBID$, $TenantID$ and
            // $NAME$ are replaced.
            return emailBody
                .Replace("$SUBID$", subscriptionID)
                .Replace("$TenantID$", tenantID)
                .Replace("$NAME$", recipientName);
        }

        public static List<string> NormalizeTenantIDs(IEnumerable<string> tenantIDs)
        {
            // A null entry throws NullReferenceException at Trim.
            return tenantIDs
                .Select(tenantID => tenantID.Trim().ToLowerInvariant())
                .Distinct()
                .ToList();
        }

        public static List<string> GetTenantIDsNotFound(
            IEnumerable<string> requestedTenantIDs,
            IEnumerable<string> locatedTenantIDs)
        {
            var normalizedLocatedTenantIDs = NormalizeTenantIDs(locatedTenantIDs).ToHashSet();

            // Returns requested IDs trimmed but in their original case, each once, keeping the
            // first spelling. Requested " ABC ", "abc", "def" against located "abc" gives ["def"].
            return requestedTenantIDs
                .Select(tenantID => tenantID.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Where(tenantID => !normalizedLocatedTenantIDs.Contains(tenantID.ToLowerInvariant()))
                .ToList();
        }
    }
}
