/*
 * Counts usage within a tier: with lower 100 and upper 500, usage 350 gives 250, usage 800 gives
 * 400, and usage 50 gives 0.
 */
using System;

namespace SSHManWeb.Shared.Services
{
    public static class TierUnitsService
    {
        public static int GetUnitsInTier(int usageNumber, int lowerBound, int upperBound)
        {
            return Math.Max(0, (Math.Min(usageNumber, upperBound) - lowerBound));
        }
    }
}
