/*
 * Four time-bucket widths in increasing order, from one minute to one day.
 */
namespace SSHManWeb.Shared.Models
{
public enum DashboardBucketGranularity
{
    OneMinute,
    OneHour,
    SixHours,
    OneDay
}
}
