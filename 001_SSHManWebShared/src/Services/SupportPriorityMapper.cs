/*
 * Maps a support plan level, given as a number or as text, to a response priority. Unknown or
 * unparsable levels fall back to BusinessHours.
 */
using System.Globalization;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static class SupportPriorityMapper
{
    public static SupportPriority FromPlanLevel(int planLevel)
    {
        return planLevel switch
        {
            1 => SupportPriority.Within24Hours,
            2 => SupportPriority.Urgent,
            _ => SupportPriority.BusinessHours
        };
    }

    public static SupportPriority FromPlanLevel(string? planLevel)
    {
        // NumberStyles.None rejects signs and whitespace, so "+1", " 1" and null all fall back to
        // BusinessHours.
        if (false == int.TryParse(planLevel, NumberStyles.None, CultureInfo.InvariantCulture, out int parsedPlanLevel))
        {
            return SupportPriority.BusinessHours;
        }

        return FromPlanLevel(parsedPlanLevel);
    }
}
