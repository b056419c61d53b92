/*
 * Describes a Wi-Fi profile: its name, SSID, security type, join and hidden-network flags, who it
 * is assigned to, and an optional VLAN. Deserialization goes through the parameterless
 * constructor, so any field missing from the JSON keeps the defaults below.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class CyretroConnectProfileModel
{
    [JsonConstructor]
    public CyretroConnectProfileModel() { }

    /// <summary>
    /// Stores the given assignedObjects list itself rather than a copy, so later changes to that
    /// list show through this profile.
    /// </summary>
    public CyretroConnectProfileModel(string profileID, string profileName, string ssid, string securityType, bool autoJoin, bool hiddenSSID, bool assignToAllLicensedUsers, List<AADObjectModel> assignedObjects, string specificVLAN)
    {
        ProfileID = profileID;
        ProfileName = profileName;
        SSID = ssid;
        SecurityType = securityType;
        AutoJoin = autoJoin;
        HiddenSSID = hiddenSSID;
        AssignToAllLicensedUsers = assignToAllLicensedUsers;
        AssignedObjects = assignedObjects;
        SpecificVLAN = specificVLAN;
    }

    [JsonPropertyName("ProfileID")]
    public string ProfileID { get; set; } = System.Guid.NewGuid().ToString();

    [JsonPropertyName("ProfileName")]
    public string ProfileName { get; set; } = string.Empty;

    [JsonPropertyName("SSID")]
    public string SSID { get; set; } = string.Empty;

    [JsonPropertyName("HiddenSSID")]
    public bool HiddenSSID { get; set; }

    [JsonPropertyName("SecurityType")]
    public string SecurityType { get; set; } = "WPA2 Enterprise";

    [JsonPropertyName("AutoJoin")]
    public bool AutoJoin { get; set; } = true;

    [JsonPropertyName("AssignToAllLicensedUsers")]
    public bool AssignToAllLicensedUsers { get; set; } = true;

    [JsonPropertyName("AssignedObjects")]
    public List<AADObjectModel> AssignedObjects { get; set; } = new List<AADObjectModel>();

    [JsonPropertyName("SpecificVLAN")]
    public string SpecificVLAN { get; set; } = string.Empty;
}
