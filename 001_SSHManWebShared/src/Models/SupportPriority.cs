/*
 * Three priority levels numbered 0 to 2, with Urgent at 2.
 */
namespace SSHManWeb.Shared.Models
{
public enum SupportPriority
{
    BusinessHours,
    Within24Hours,
    Urgent,
}
}
