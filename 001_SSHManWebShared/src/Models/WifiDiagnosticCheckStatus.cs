/*
 * Five check statuses; Passed is 0, so an unset value reads as Passed.
 */
namespace SSHManWeb.Shared.Models
{
public enum WifiDiagnosticCheckStatus
{
    Passed,
    Warning,
    Problem,
    NotRun,
    NotApplicable
}
}
