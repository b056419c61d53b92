/*
 * Two TEAP stages: Machine is 0 and User is 1.
 */
namespace SSHManWeb.Shared.Models
{
    public enum TeapStage
    {
        Machine,
        User
    }
}
