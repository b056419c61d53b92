namespace SSHManWeb.Shared.Models
{
/// <summary>
/// The EZCA identity / CI-CD workflow steps, as 1-based indices.
/// </summary>
public static class IdentityOnboardingSteps
{
    /// <summary>The "create / select Entra app" step.</summary>
    public const int EntraIDApplication = 1;
    /// <summary>The "Setup" step.</summary>
    public const int Setup = 2;
    /// <summary>Environment / sample-environment step.</summary>
    public const int Environment = 3;
    /// <summary>Service-account list step.</summary>
    public const int Accounts = 4;
    /// <summary>Download step.</summary>
    public const int DownloadCyretroConnect = 5;

    /// <summary>
    /// Count must equal the last step number, and AllComplete must stay Count + 1, so adding a step
    /// means updating both.
    /// </summary>
    public const int Count = 5;
    public const int AllComplete = 6; // Count + 1
}
}
