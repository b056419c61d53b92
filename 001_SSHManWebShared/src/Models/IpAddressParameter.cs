/*
 * Describes one allowed client IP address for a RADIUS policy: its encrypted shared secret, server
 * certificate location, and the subscription, policy and tenant it belongs to. Data annotations
 * mark the byte address as the key and cap string lengths. Three constructors build it from an API
 * model plus a policy, from an existing entry under another subscription, or from a find-my-IP
 * entry. The first and last leave SharedSecretLocation empty and carry the secret only in
 * EncryptedSharedSecret.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class IpAddressParameter
{
    [Key][Required][JsonPropertyName("ipAddress")] public byte[] IpAddress { get; set; } = Array.Empty<byte>();
    [Required][StringLength(256)][JsonPropertyName("sharedSecretLocation")] public string SharedSecretLocation { get; set; } = string.Empty;
    [Required][StringLength(1024)][JsonPropertyName("EncryptedSharedSecret")] public string EncryptedSharedSecret { get; set; } = string.Empty;
    [StringLength(128)][JsonPropertyName("friendlyName")] public string FriendlyName { get; set; } = string.Empty;
    [StringLength(256)][JsonPropertyName("serverCertificateLocation")] public string ServerCertificateLocation { get; set; } = string.Empty;
    /// <summary>
    /// When nothing else sets them, the parameterless constructor gives each of these three IDs a
    /// fresh random GUID.
    /// </summary>
    [Required][StringLength(128)][JsonPropertyName("subscriptionId")] public string SubscriptionId { get; set; } = Guid.NewGuid().ToString();
    [Required][StringLength(128)][JsonPropertyName("policyId")] public string PolicyID { get; set; } = Guid.NewGuid().ToString();
    [Required][StringLength(128)][JsonPropertyName("tenantId")] public string TenantId { get; set; } = Guid.NewGuid().ToString();

    public IpAddressParameter()
    {
    }

    /// <summary>
    /// Used when a new IP address or Ip Address change is added via the API
    /// </summary>
    public IpAddressParameter(AllowedIPAddressModel ipAddress, DBRadiusPolicyModel policy, string encryptedSharedSecret)
    {
        // Stores the bytes of the address returned by IPv6NormalizedClientAddress, so the key
        // takes whatever form that method yields.
        IpAddress = ipAddress.IPv6NormalizedClientAddress().GetAddressBytes();
        SharedSecretLocation = string.Empty;
        ServerCertificateLocation = policy.ServerCertificateKeyLocation;
        SubscriptionId = policy.SubscriptionID;
        FriendlyName = ipAddress.FriendlyName;
        PolicyID = policy.PolicyID;
        TenantId = policy.TenantID;
        EncryptedSharedSecret = encryptedSharedSecret;
    }

    /// <summary>
    /// Used when loading IP Addresses that are being displayed to the user to attach new shared secrets to.
    /// </summary>
    public IpAddressParameter(IpAddressParameter ipAddress, string subscriptionId)
    {
        // The byte array is shared with the source, not copied, so changing its contents affects
        // both objects.
        IpAddress = ipAddress.IpAddress;
        SharedSecretLocation = ipAddress.SharedSecretLocation;
        FriendlyName = ipAddress.FriendlyName;
        ServerCertificateLocation = ipAddress.ServerCertificateLocation;
        EncryptedSharedSecret = ipAddress.EncryptedSharedSecret;
        SubscriptionId = subscriptionId;
        PolicyID = ipAddress.PolicyID;
        TenantId = ipAddress.TenantId;
    }

    public IpAddressParameter(byte[] ipAddress, DBFindMyIPEntry findMyIPEntry, string encryptedSharedSecret)
    {
        IpAddress = ipAddress;
        SharedSecretLocation = string.Empty;
        EncryptedSharedSecret = encryptedSharedSecret;
        // The name records when the entry was added, as a UTC timestamp in the sortable "u"
        // pattern yyyy-MM-dd HH:mm:ssZ.
        FriendlyName = "Automatically added by find my IP on " + System.DateTime.UtcNow.ToString("u");
        ServerCertificateLocation = findMyIPEntry.ServerCertificateLocation;
        SubscriptionId = findMyIPEntry.SubscriptionID;
        PolicyID = findMyIPEntry.PolicyID;
        TenantId = findMyIPEntry.TenantID;
    }
}
