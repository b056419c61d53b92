/*
 * Two cardinalities: ZeroOrOne is 0 and ZeroOrMore is 1.
 */
namespace SSHManWeb.Shared.Models
{
public enum AttributeQuantity
{
    ZeroOrOne,
    ZeroOrMore,
}
}
