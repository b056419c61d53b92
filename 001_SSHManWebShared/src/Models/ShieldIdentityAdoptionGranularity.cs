/*
 * Three reporting window widths, one day, one week and one month, numbered 0 to 2.
 */
namespace SSHManWeb.Shared.Models
{
    public enum ShieldIdentityAdoptionGranularity
    {
        OneDay,
        OneWeek,
        OneMonth
    }
}
