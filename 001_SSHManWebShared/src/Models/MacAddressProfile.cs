/*
 * Links a MAC address and friendly name to a tenant, subscription, policy and access policy. It
 * serializes under keys such as SubscriptionID and MACAddress, whose casing differs from the
 * property names. The constructors either copy an existing profile under a new subscription or
 * build one from individual values.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class MacAddressProfile
{
    [JsonPropertyName("SubscriptionID")]
    public string SubscriptionId { get; set; } = string.Empty;
    [JsonPropertyName("TenantID")]
    public string TenantId { get; set; } = string.Empty;
    [JsonPropertyName("PolicyID")]
    public string PolicyId { get; set; } = string.Empty;
    [JsonPropertyName("AccessPolicyID")]
    public string AccessPolicyId { get; set; } = string.Empty;
    [JsonPropertyName("MACAddress")]
    public string MacAddress { get; set; } = string.Empty;
    /// <summary>
    /// Unlike the other strings, this has no initial value, so it is null after the parameterless
    /// constructor.
    /// </summary>
    [JsonPropertyName("FriendlyName")]
    public string FriendlyName { get; set; }

    public MacAddressProfile()
    {
    }

    public MacAddressProfile(MacAddressProfile macAddressProfile, string subscriptionId)
    {
        SubscriptionId = subscriptionId;
        TenantId = macAddressProfile.TenantId;
        PolicyId = macAddressProfile.PolicyId;
        AccessPolicyId = macAddressProfile.AccessPolicyId;
        MacAddress = macAddressProfile.MacAddress;
        FriendlyName = macAddressProfile.FriendlyName;
    }

    /// <summary>
    /// TenantId is not a parameter here and keeps its empty-string default; the six-argument
    /// overload sets it.
    /// </summary>
    public MacAddressProfile(string macAddress, string friendlyName, string subscriptionId, string policyId, string accessPolicyId)
    {
        SubscriptionId = subscriptionId;
        PolicyId = policyId;
        AccessPolicyId = accessPolicyId;
        MacAddress = macAddress;
        FriendlyName = friendlyName;
    }

    public MacAddressProfile(string macAddress, string friendlyName, string tenantId, string subscriptionId, string policyId, string accessPolicyId)
    {
        SubscriptionId = subscriptionId;
        PolicyId = policyId;
        TenantId = tenantId;
        AccessPolicyId = accessPolicyId;
        MacAddress = macAddress;
        FriendlyName = friendlyName;
    }
}
