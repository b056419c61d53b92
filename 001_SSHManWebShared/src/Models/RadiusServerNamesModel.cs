/*
 * Groups a certificate subject name with its subject alternative names. Deserialization uses the
 * parameterless constructor, which starts with an empty subject and an empty list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadiusServerNamesModel
{
    [JsonPropertyName("SubjectName")]
    public string SubjectName { get; set; } = string.Empty;

    [JsonPropertyName("ServerNames")]
    public List<X509SubjectAlternativeName> ServerNames { get; set; } = new List<X509SubjectAlternativeName>();

    [JsonConstructor]
    public RadiusServerNamesModel()
    {
    }

    /// <summary>
    /// Stores the given list as is, and null is not rejected.
    /// </summary>
    public RadiusServerNamesModel(string subjectName, List<X509SubjectAlternativeName> serverNames)
    {
        SubjectName = subjectName;
        ServerNames = serverNames;
    }
}
