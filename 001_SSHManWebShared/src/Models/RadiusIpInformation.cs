/*
 * Carries the tenant, subscription and policy ids and the shared-secret location and encrypted
 * value. Two Create overloads build it from either parameter type, and the DataAnnotations
 * attributes cap each string's length. Both overloads copy the same five values and set
 * SharedSecret to an empty string, so the plain secret has to be filled in later by whoever holds
 * it.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class RadiusIpInformation
{
    /// <summary>
    /// The copied strings are not length-checked here. Validation only runs if a caller validates
    /// the result.
    /// </summary>
    public static RadiusIpInformation Create(PrivateIpAddressParameter parameter)
    {
        return new RadiusIpInformation
        {
            TenantId = parameter.TenantId,
            SubscriptionId = parameter.SubscriptionId,
            PolicyId = parameter.PolicyId,
            SharedSecretLocation = parameter.SharedSecretLocation,
            EncryptedSharedSecret = parameter.EncryptedSharedSecret,
            SharedSecret = string.Empty,
        };
    }

    public static RadiusIpInformation Create(IpAddressParameter parameter)
    {
        return new RadiusIpInformation
        {
            TenantId = parameter.TenantId,
            SubscriptionId = parameter.SubscriptionId,
            PolicyId = parameter.PolicyID,
            SharedSecretLocation = parameter.SharedSecretLocation,
            EncryptedSharedSecret = parameter.EncryptedSharedSecret,
            SharedSecret = string.Empty,
        };
    }

    [StringLength(128)]
    [JsonPropertyName("tenantId")]
    [Required]
    public required string TenantId { get; set; }

    [JsonPropertyName("subscriptionId")]
    [Required]
    [StringLength(128)]
    public required string SubscriptionId { get; set; }

    [JsonPropertyName("policyId")]
    [Required]
    [StringLength(128)]
    public required string PolicyId { get; set; }

    [JsonPropertyName("sharedSecretLocation")]
    [Required]
    [StringLength(256)]
    public required string SharedSecretLocation { get; set; } = string.Empty;

    [JsonPropertyName("EncryptedSharedSecret")]
    [Required]
    [StringLength(1024)]
    public required string EncryptedSharedSecret { get; set; } = string.Empty;

    /// <summary>
    /// Create leaves this empty. [Required] treats an empty string as missing, so a freshly created
    /// instance fails validation until a secret is set.
    /// </summary>
    [JsonPropertyName("SharedSecret")]
    [Required]
    [StringLength(256)]
    public required string SharedSecret { get; set; } = string.Empty;
}
