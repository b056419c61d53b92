/*
 * Four chat author kinds; Customer is 0, the default for unset values.
 */
namespace SSHManWeb.Shared.Models
{
public enum SupportChatAuthorType
{
    Customer,
    Copilot,
    Engineer,
    System,
}
}
