/*
 * A RADIUS attribute as a name/value pair with value equality, so two instances with the same Name
 * and Value compare equal and hash alike. CopyAllOrNull builds independent copies of a list, and
 * the Deconstruct extension allows `var (name, value) = attribute`.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class OtherRadiusAttribute
    {
        [JsonConstructor]
        public OtherRadiusAttribute()
        {
        }
        /// <summary>
        /// [SetsRequiredMembers] lets callers use this constructor without an object initializer
        /// setting the required Name and Value.
        /// </summary>
        [SetsRequiredMembers]
        public OtherRadiusAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [JsonPropertyName("Name")]
        public required string Name { get; set; }

        [JsonPropertyName("Value")]
        public required string Value { get; set; }

        public override bool Equals(object obj) {
            // A non-null object of another type becomes null through `as` and so compares unequal.
            return obj != null && Equals(obj as OtherRadiusAttribute);
        }

        public bool Equals(OtherRadiusAttribute other) {
            // Both strings are compared ordinally and case-sensitively; two null names, or two
            // null values, count as equal.
            return other != null && (Name == other.Name && Value == other.Value);
        }

        public override int GetHashCode() {
            return HashCode.Combine(Name, Value);
        }

        // Make sure we are returning null when there is nothing to copy so that actual
        // null checks can be done before adding to the database.
        public static List<OtherRadiusAttribute>? CopyAllOrNull(List<OtherRadiusAttribute>? otherAttributes) {
            if (otherAttributes == null) {
                return null;
            }
            // Each element becomes a new instance, so editing the copies leaves the source
            // untouched; an empty input yields an empty list, not null.
            return otherAttributes.Select(otherAttribute => new OtherRadiusAttribute {
                Name = otherAttribute.Name,
                Value = otherAttribute.Value
            }).ToList();
        }
    }

    public static class OtherRadiusAttributeExtensions
    {
        public static void Deconstruct(this OtherRadiusAttribute ora, out string name, out string value) {
            name = ora.Name;
            value = ora.Value;
        }
    }

}
