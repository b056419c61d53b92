namespace SSHManWeb.Shared.Models
{
/// <summary>
/// The EZRADIUS network wizard steps, as 1-based indices.
/// </summary>
public static class NetworkOnboardingSteps
{
    /// <summary>The "create / select Entra app" step.</summary>
    public const int EntraIDApplication = 1;
    /// <summary>Environment / sample-environment step.</summary>
    public const int Environment = 2;
    /// <summary>
    /// Network profile, WiFi, equipment and MDM steps follow the shared first two steps.
    /// </summary>
    public const int NetworkProfile = 3;
    public const int WifiNetwork = 4;
    public const int NetworkingEquipment = 5;
    public const int MDM = 6;

    /// <summary>
    /// With six steps AllComplete is 7; callers treat a step index past Count as finished.
    /// </summary>
    public const int Count = 6;
    public const int AllComplete = 7; // Count + 1
}
}
