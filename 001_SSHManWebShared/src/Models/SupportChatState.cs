/*
 * Four chat states; CopilotHandling is the default 0 and Ended is 3.
 */
namespace SSHManWeb.Shared.Models
{
public enum SupportChatState
{
    CopilotHandling,
    WaitingForEngineer,
    EngineerHandling,
    Ended,
}
}
