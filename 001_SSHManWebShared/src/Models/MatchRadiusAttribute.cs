/*
 * Defines one RADIUS attribute match: attribute name, expected value, comparison scheme and a
 * group alias. Name, Value and Scheme are required members, so object initializers must set them.
 * The four-argument constructor is marked as setting them and avoids that requirement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class MatchRadiusAttribute
{
    [JsonConstructor]
    public MatchRadiusAttribute() { }

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public MatchRadiusAttribute(string name, string value, string scheme, string matchGroupAlias)
    {
        Name = name;
        Value = value;
        Scheme = scheme;
        MatchGroupAlias = matchGroupAlias;
    }

    [JsonPropertyName("MatchGroupAlias")]
    public string MatchGroupAlias { get; set; }

    [JsonPropertyName("Name")]
    public required string Name { get; set; }

    [JsonPropertyName("Value")]
    public required string Value { get; set; }

    [JsonPropertyName("Scheme")]
    public required string Scheme { get; set; } = "Equals";

    /// <summary>
    /// Equality and the hash both use alias, name and value but ignore Scheme, so two matches that
    /// differ only in scheme count as equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is not null && Equals(obj as MatchRadiusAttribute);
    }

    public bool Equals(MatchRadiusAttribute? other)
    {
        return other is not null && (MatchGroupAlias == other.MatchGroupAlias) && (Name == other.Name) && (Value == other.Value);
    }

    public override int GetHashCode()
    {
        return System.HashCode.Combine(MatchGroupAlias, Name, Value);
    }

    /// <summary>
    /// Returns null for null input. Otherwise each element is rebuilt as a new instance with all
    /// four properties, so edits to the copies leave the originals alone.
    /// </summary>
    public static List<MatchRadiusAttribute>? CopyAllOrNull(List<MatchRadiusAttribute>? matchAttributes)
    {
        return matchAttributes is null
            ? null
            : matchAttributes.Select(matchAttribute => new MatchRadiusAttribute() { MatchGroupAlias = matchAttribute.MatchGroupAlias, Name = matchAttribute.Name, Value = matchAttribute.Value, Scheme = matchAttribute.Scheme }).ToList();
    }
}

public static class MatchAttributeExtensions
{
    public static void Deconstruct(this MatchRadiusAttribute ora, out string name, out string value)
    {
        name = ora.Name;
        value = ora.Value;
    }
}
