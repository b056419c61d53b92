/*
 * Models a RADIUS policy with its RadSec trust lists, allowed IP addresses, allowed certificate
 * authorities, server certificate, access policies, protocol flags and FindMyIP entry. It can be
 * built in three ways. One constructor builds it from a NetworkProfile and a ServerCAModel.
 * CreateBlank builds an empty policy with a new id. Create builds it from a database row plus
 * lists the caller has already loaded. The JSON names for the authority list, thumbprint list and
 * server certificate differ from the property names, so any client must use the attribute names.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadiusPolicy
{
    public RadiusPolicy()
    {
    }

    /// <summary>
    /// Takes everything except the protocol flags from the profile. The four flags are always reset
    /// to fixed defaults: hostname check off, both UDP Message-Authenticator options off, and full
    /// chain on.
    /// </summary>
    [SetsRequiredMembers]
    public RadiusPolicy(NetworkProfile networkProfile, ServerCAModel serverCertificate)
    {
        PolicyName = networkProfile.PolicyName;
        PolicyID = networkProfile.PolicyID;
        SubscriptionID = networkProfile.SubscriptionID;
        RadSecCertificateAuthorities = networkProfile.RadSecCertificateAuthorities;
        RadSecCertificateThumbprints = networkProfile.RadSecCertificateThumbprints;
        AllowedIPAddresses = networkProfile.AllowedIPAddresses;
        AllowedCertificateAuthorities = networkProfile.AllowedCertificateAuthorities;
        ServerCertificate = serverCertificate;
        AccessPolicies = networkProfile.AccessPolicies;
        RadSecClientCertificateCheckHostname = false;
        RadiusUdpForceSendMessageAuthenticatorAlways = false;
        RadiusUdpEnforceReceivedMessageAuthenticator = false;
        EapSendFullCertificateChain = true;
        FindMyIP = networkProfile.FindMyIP;
    }

    /// <summary>
    /// Makes an unnamed policy with a fresh GUID as its id. All lists are empty and the
    /// ServerCAModel and FindMyIPEntry are default-constructed. For example, CreateBlank("sub1")
    /// gives PolicyName "" and SubscriptionID "sub1".
    /// </summary>
    public static RadiusPolicy CreateBlank(string subscriptionId)
    {
        return new RadiusPolicy
        {
            PolicyName = string.Empty,
            PolicyID = Guid.NewGuid().ToString(),
            SubscriptionID = subscriptionId,
            RadSecCertificateAuthorities = new List<RadSecCertificateAuthority>(),
            RadSecCertificateThumbprints = new List<RadSecCertificateThumbprint>(),
            AllowedIPAddresses = new List<AllowedIPAddressModel>(),
            AllowedCertificateAuthorities = new List<AllowedCertificateAuthoritiesModel>(),
            ServerCertificate = new ServerCAModel(),
            AccessPolicies = new List<RADIUSAccessPolicyModel>(),
            RadSecClientCertificateCheckHostname = false,
            RadiusUdpForceSendMessageAuthenticatorAlways = false,
            RadiusUdpEnforceReceivedMessageAuthenticator = false,
            EapSendFullCertificateChain = true,
            FindMyIP = new FindMyIPEntry()
        };
    }

    /// <summary>
    /// Assembles a policy from a database row and separately loaded parts. The lists are assigned
    /// as passed. The row supplies the name, ids and all four flags, and the server certificate may
    /// be null.
    /// </summary>
    public static RadiusPolicy Create(DBRadiusPolicyModel dbRadiusPolicyModel, List<RadSecCertificateAuthority> radSecCertificateAuthorities, List<RadSecCertificateThumbprint> radSecCertificateThumbprints, List<AllowedIPAddressModel> allowedIPAddresses, List<AllowedCertificateAuthoritiesModel> allowedCertificateAuthorities, System.Security.Cryptography.X509Certificates.X509Certificate2? serverCertificate, List<RADIUSAccessPolicyModel> accessPolicies, string? ezcaAutoCAID, DBFindMyIPEntry? findMyIpEntry)
    {
        return new RadiusPolicy
        {
            PolicyName = dbRadiusPolicyModel.PolicyName,
            PolicyID = dbRadiusPolicyModel.PolicyID,
            SubscriptionID = dbRadiusPolicyModel.SubscriptionID,
            RadSecCertificateAuthorities = radSecCertificateAuthorities,
            RadSecCertificateThumbprints = radSecCertificateThumbprints,
            AllowedIPAddresses = allowedIPAddresses,
            AllowedCertificateAuthorities = allowedCertificateAuthorities,
            ServerCertificate = new ServerCAModel(dbRadiusPolicyModel, serverCertificate, ezcaAutoCAID),
            AccessPolicies = accessPolicies,
            RadSecClientCertificateCheckHostname = dbRadiusPolicyModel.RadSecClientCertificateCheckHostname,
            RadiusUdpForceSendMessageAuthenticatorAlways = dbRadiusPolicyModel.RadiusUdpForceSendMessageAuthenticatorAlways,
            RadiusUdpEnforceReceivedMessageAuthenticator = dbRadiusPolicyModel.RadiusUdpEnforceReceivedMessageAuthenticator,
            EapSendFullCertificateChain = dbRadiusPolicyModel.EapSendFullCertificateChain,
            FindMyIP = findMyIpEntry != null ? new FindMyIPEntry(findMyIpEntry) : new FindMyIPEntry()
        };
    }

    [JsonPropertyName("PolicyName")]
    public required string PolicyName { get; set; }

    [JsonPropertyName("PolicyID")]
    public required string PolicyID { get; set; }

    [JsonPropertyName("SubscriptionID")]
    public required string SubscriptionID { get; set; }

    /// <summary>
    /// The JSON key is singular even though the property holds a list.
    /// </summary>
    [JsonPropertyName("RadSecCertificateAuthority")]
    public required List<RadSecCertificateAuthority> RadSecCertificateAuthorities { get; set; }

    [JsonPropertyName("RadSecCertificateThumbprint")]
    public required List<RadSecCertificateThumbprint> RadSecCertificateThumbprints { get; set; }

    [JsonPropertyName("AllowedIPAddresses")]
    public required List<AllowedIPAddressModel> AllowedIPAddresses { get; set; }

    [JsonPropertyName("AllowedCertificateAuthorities")]
    public required List<AllowedCertificateAuthoritiesModel> AllowedCertificateAuthorities { get; set; }

    /// <summary>
    /// This is sent as "ServerCA" in JSON.
    /// </summary>
    [JsonPropertyName("ServerCA")]
    public required ServerCAModel ServerCertificate { get; set; }

    [JsonPropertyName("AccessPolicies")]
    public required List<RADIUSAccessPolicyModel> AccessPolicies { get; set; }

    [JsonPropertyName("RadSecClientCertificateCheckHostname")]
    public required bool RadSecClientCertificateCheckHostname { get; set; }

    [JsonPropertyName("RadiusUdpForceSendMessageAuthenticatorAlways")]
    public required bool RadiusUdpForceSendMessageAuthenticatorAlways { get; set; }

    [JsonPropertyName("RadiusUdpEnforceReceivedMessageAuthenticator")]
    public required bool RadiusUdpEnforceReceivedMessageAuthenticator { get; set; }

    /// <summary>
    /// This is the one flag that is not required. If JSON omits it, it deserializes as false,
    /// although all three factories set it to true.
    /// </summary>
    [JsonPropertyName("EapSendFullCertificateChain")]
    public bool EapSendFullCertificateChain { get; set; }

    [JsonPropertyName("FindMyIP")]
    public required FindMyIPEntry FindMyIP { get; set; }

    /// <summary>
    /// True when at least one address is configured, and FindMyIP is checked only when the list is
    /// empty. Throws if either AllowedIPAddresses or FindMyIP has been set to null.
    /// </summary>
    public bool HasAClassicIPOrIsDiscovering()
    {
        return AllowedIPAddresses.Count > 0 || FindMyIP.IsDiscovering();
    }
}
