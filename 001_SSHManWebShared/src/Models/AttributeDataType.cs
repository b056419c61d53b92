/*
 * Five attribute value formats, numbered 0 to 4 in declaration order.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
public enum AttributeDataType
{
    Text,
    HexByteArray,
    IpAddress,
    Enum,
    Integer,
}
}
