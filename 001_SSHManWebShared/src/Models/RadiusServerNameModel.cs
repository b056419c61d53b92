/*
 * Value-like server name pair. Two instances are equal when Name and NameType match with
 * case-sensitive ordinal comparison, and the hash code combines the same two fields.
 */
namespace SSHManWeb.Shared.Models;

public class RadiusServerNameModel(string name, string nameType) : IEquatable<RadiusServerNameModel>
{

    public bool Equals(RadiusServerNameModel? other)
    {
        return other != null && Name == other.Name && NameType == other.NameType;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as RadiusServerNameModel);
    }

    public override int GetHashCode() => HashCode.Combine(Name, NameType);

    /// <summary>
    /// Name and NameType are settable, so changing them while an instance sits in a HashSet or
    /// dictionary makes it unfindable.
    /// </summary>
    public string Name { get; set; } = name;
    public string NameType { get; set; } = nameType;
}
