/*
 * Five text block kinds; Paragraph is 0, the default for unset values.
 */
namespace SSHManWeb.Shared.Models
{
public enum SupportTextBlockKind
{
    Paragraph,
    Heading,
    BulletList,
    NumberedList,
    Separator,
}
}
