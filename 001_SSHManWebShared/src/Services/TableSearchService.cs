/*
 * Tests whether the trimmed search text occurs, ignoring case, inside any given field. A blank
 * search matches every row, null fields never match, and a null array throws only when search text
 * is present.
 */
using System;
using System.Linq;

namespace SSHManWeb.Shared.Services
{
    public static class TableSearchService
    {
        public static bool MatchesSearchText(string? searchText, params string?[] fieldValues)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return true;
            }

            ArgumentNullException.ThrowIfNull(fieldValues);

            var normalizedSearch = searchText.Trim();

            return fieldValues.Any(fieldValue =>
                fieldValue?.Contains(normalizedSearch, StringComparison.OrdinalIgnoreCase) == true);
        }
    }
}
