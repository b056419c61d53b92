using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Linux login principal with an optional note and sudo flag.
/// </summary>
public class LinuxPrincipalModel
{
    public LinuxPrincipalModel()
    {
    }

    public LinuxPrincipalModel(LinuxPrincipalModel previousPrincipal)
    {
        PrincipalName = previousPrincipal.PrincipalName;
        Notes = previousPrincipal.Notes;
        Sudo = previousPrincipal.Sudo;
    }

    public LinuxPrincipalModel(DBLinuxPrincipalModel dBLinuxPrincipal)
    {
        PrincipalName = dBLinuxPrincipal.PrincipalName;
        Notes = dBLinuxPrincipal.Notes;
        Sudo = dBLinuxPrincipal.Sudo;
    }

    /// <summary>
    /// Equality compares name and notes case-sensitively, with two null notes counting as equal. An
    /// unset PrincipalName throws here.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // Comparing exact runtime types means a derived instance never equals a base one.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }

        LinuxPrincipalModel other = (LinuxPrincipalModel)obj;
        return PrincipalName.Equals(other.PrincipalName) && string.Equals(Notes, other.Notes) && Sudo.Equals(other.Sudo);
    }

    /// <summary>
    /// Hashes the name, notes and sudo flag that Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(PrincipalName, Notes, Sudo);

    [Required]
    [JsonPropertyName("PrincipalName")]
    public string PrincipalName { get; set; } = null!;

    [JsonPropertyName("Notes")]
    public string? Notes { get; set; }

    [JsonPropertyName("Sudo")]
    public bool Sudo { get; set; }
}
