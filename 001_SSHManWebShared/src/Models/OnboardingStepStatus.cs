namespace SSHManWeb.Shared.Models
{
/// <summary>
/// Per-step onboarding state. Stored as `int`, so the concrete numeric values
/// below are load-bearing:
/// `0` = NotStarted, `1` = Active, `2` = Complete, `3` = Skipped.
/// </summary>
public enum OnboardingStepStatus
{
    NotStarted = 0,
    Active = 1,
    Complete = 2,
    Skipped = 3
}
}
