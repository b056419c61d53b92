/*
 * Explicit numeric codes, so casting the int 9001 yields Approved.
 */
namespace SSHManWeb.Shared.Models
{
public enum VeriffDecisionCode
{
    Approved = 9001,
    Declined = 9102,
    ResubmissionRequested = 9103,
    ExpiredAbandoned = 9104,
    Review = 9121
}
}
