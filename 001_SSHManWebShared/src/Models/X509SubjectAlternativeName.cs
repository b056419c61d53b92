/*
 * Pairs a SANTypes kind with its text value, serialized as Type and Value.
 */
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Models
{
public class X509SubjectAlternativeName
{
    /// <summary>
    /// Leaves Type at OtherName, value 0, and Value null.
    /// </summary>
    public X509SubjectAlternativeName()
    {

    }

    public X509SubjectAlternativeName(SANTypes type, string value)
    {
        Type = type;
        Value = value;
    }

    [JsonPropertyName("Type")]
    public SANTypes Type { get; set; }

    [JsonPropertyName("Value")]
    public string Value { get; set; }
}
}
