using SSHManWeb.Shared.Services;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;

/// <summary>
/// Represents a shield network policy such that a wireless policy can be generated for a user
/// </summary>
public class DBShieldNetworkProfile
{
    /// <summary>
    /// The tenantID of the home tenant of the EZCA Subscription
    /// </summary>
    [JsonPropertyName("TenantID")]
    public string? TenantID { get; set; }
    /// <summary>
    /// The SubscriptionID of the ZTS subscription tied to EZCA
    /// </summary>
    [JsonPropertyName("SubscriptionID")]
    public string? SubscriptionID { get; set; }
    /// <summary>
    /// The generated PolicyID of the Network policy
    /// </summary>
    [JsonPropertyName("PolicyID")]
    [Key]
    public string PolicyID { get; set; } = Guid.NewGuid().ToString();
    /// <summary>
    /// The policy friendly name
    /// </summary>
    [JsonPropertyName("PolicyName")]
    public string? PolicyName { get; set; }
    /// <summary>
    /// The profileID of the ZTS subscription of the ZT Shills
    /// </summary>
    [JsonPropertyName("ParentID")]
    public string? ParentID { get; set; }
    /// <summary>
    /// Indicates whether Cyretro Connect is enabled for the network
    /// </summary>
    [JsonPropertyName("CyretroConnectEnabled")]
    public bool CyretroConnectEnabled { get; set; }
    /// <summary>
    /// The VLAN that the cyretro connect will be created in
    /// </summary>
    [JsonPropertyName("CyretroConnectSpecificVLAN")]
    public string CyretroConnectSpecificVLAN { get; set; } = string.Empty;
    /// <summary>
    /// Indicates whether the network profile will be assigned to licensed users
    /// </summary>
    [JsonPropertyName("CyretroConnectAssignToAllLicensedUsers")]
    public bool CyretroConnectAssignToAllLicensedUsers { get; set; } = true;
    /// <summary>
    /// The SSID of the Cyretro Connect network 
    /// </summary>
    [JsonPropertyName("SSID")]
    public string? SSID { get; set; }
    /// <summary>
    /// indicates if the SSID will be hidden or not in signal
    /// </summary>
    [JsonPropertyName("HiddenSSID")]
    public bool HiddenSSID { get; set; }
    /// <summary>
    /// The WPA/Security type of the wireless network
    /// </summary>
    [JsonPropertyName("SecurityType")]
    public string SecurityType { get; set; } = string.Empty;
    /// <summary>
    /// Indicates whether the device will automatically connect to the network or not
    /// </summary>
    [JsonPropertyName("ConnectAutomatically")]
    public bool ConnectAutomatically { get; set; } = true;
    /// <summary>
    /// JSON serialized list of RADIUS locations
    /// </summary>
    [JsonPropertyName("RADIUSLocations")]
    public string? RADIUSLocations { get; set; }
    /// <summary>
    /// Indicates whether the network will be assigned to all users of AAD
    /// </summary>
    [JsonPropertyName("AssignToAllLicensedUsers")]
    public bool AssignToAllLicensedUsers { get; set; } = true;
    /// <summary>
    /// Used for deserialization; PolicyID gets a new GUID here, then takes the stored value if
    /// present.
    /// </summary>
    [JsonConstructor]
    public DBShieldNetworkProfile()
    {
    }
    /// <summary>
    /// Creates a new network profile from a given network profile
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="profile"></param>
    /// <param name="locations"></param>
    public DBShieldNetworkProfile(DBShieldNetworkSubParent parent, NetworkProfile profile, List<string> locations)
    {
        TenantID = parent.TenantID;
        SubscriptionID = parent.SubscriptionID;
        PolicyName = profile.PolicyName;
        // The incoming profile's PolicyID replaces the generated default, so recreating a profile
        // keeps its key.
        PolicyID = profile.PolicyID;
        ParentID = parent.ProfileID;
        CyretroConnectEnabled = profile.CyretroConnectEnabled;
        CyretroConnectSpecificVLAN = profile.CyretroConnectSpecificVLAN;
        CyretroConnectAssignToAllLicensedUsers = profile.CyretroConnectAssignToAllLicensedUsers;
        SSID = profile.SSID;
        HiddenSSID = profile.HiddenSSID;
        // Normalises the security type through the source profile, so an unsupported value is
        // stored as "WPA3 Enterprise".
        SecurityType = profile.GetSecurityType();
        ConnectAutomatically = profile.ConnectAutomatically;
        RADIUSLocations = JsonSerializer.Serialize(locations);
        AssignToAllLicensedUsers = profile.AssignToAllLicensedUsers;
    }
    /// <summary>
    /// Creates a network policy based on an existing one
    /// </summary>
    /// <param name="source"></param>
    public DBShieldNetworkProfile(DBShieldNetworkProfile source)
    {
        // The stored RADIUSLocations string is copied as is, not re-normalised.
        TenantID = source.TenantID;
        SubscriptionID = source.SubscriptionID;
        PolicyName = source.PolicyName;
        PolicyID = source.PolicyID;
        ParentID = source.ParentID;
        RADIUSLocations = source.RADIUSLocations;
        CyretroConnectEnabled = source.CyretroConnectEnabled;
        CyretroConnectSpecificVLAN = source.CyretroConnectSpecificVLAN;
        CyretroConnectAssignToAllLicensedUsers = source.CyretroConnectAssignToAllLicensedUsers;
        SSID = source.SSID;
        HiddenSSID = source.HiddenSSID;
        SecurityType = source.SecurityType;
        ConnectAutomatically = source.ConnectAutomatically;
        AssignToAllLicensedUsers = source.AssignToAllLicensedUsers;
    }
    /// <summary>
    /// Returns the security type of the configuration
    /// </summary>
    /// <returns></returns>
    public string GetSecurityType()
    {
        // Any value outside the supported list, including empty, falls back to WPA3 Enterprise.
        if(RadiusConstants.WifiSecurityOptions.Contains(SecurityType))
        {
            return SecurityType;
        }
        else
        {
            return "WPA3 Enterprise";
        }
    }
    /// <summary>
    /// Deserializes the radius locations, this is intentionally not async due to small json size.  It will rarely run more than once.
    /// </summary>
    /// <returns></returns>
    public List<string> GetRADIUSLocations()
    {
        // Empty, null or whitespace storage yields an empty list rather than a deserialization
        // error.
        if (string.IsNullOrWhiteSpace(RADIUSLocations))
        {
            return [];
        }

        List<string>? deserializedLocations;
        try
        {
            deserializedLocations = JsonSerializer.Deserialize<List<string>>(RADIUSLocations);
        }
        catch (JsonException)
        {
            // Malformed JSON also yields an empty list, so callers never see an exception from
            // stored data.
            return [];
        }

        // The JSON literal null deserializes to null and is treated as no locations.
        if (deserializedLocations == null)
        {
            return [];
        }

        return [.. deserializedLocations
            .Where(location => !string.IsNullOrWhiteSpace(location))
            .Select(location => location.TrimEnd('/'))
            .Distinct()];
    }
}
