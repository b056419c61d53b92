/*
 * Carries what is needed to register one allowed client IP for a policy: tenant, subscription,
 * policy, address, shared-secret location, encrypted secret and an optional friendly name. The six
 * required members must all be set in an object initializer, which both factories do, and
 * StringLength limits apply during data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class PrivateIpAddressParameter
    {
        /// <summary>
        /// Copies every field from an existing parameter except the subscription, which takes the
        /// given value.
        /// </summary>
        public static PrivateIpAddressParameter Create(PrivateIpAddressParameter copyParameter, string subscriptionId) {
            return new PrivateIpAddressParameter() {
                TenantId = copyParameter.TenantId,
                SubscriptionId = subscriptionId,
                PolicyId = copyParameter.PolicyId,
                IpAddress = copyParameter.IpAddress,
                SharedSecretLocation = copyParameter.SharedSecretLocation,
                FriendlyName = copyParameter.FriendlyName,
                EncryptedSharedSecret = copyParameter.EncryptedSharedSecret 
            };
        }

        /// <summary>
        /// Takes tenant, subscription and policy IDs from the stored policy, the address string
        /// from the IP model's IPv6NormalizedClientAddressString, and leaves SharedSecretLocation
        /// empty while storing the already-encrypted secret passed in.
        /// </summary>
        public static PrivateIpAddressParameter Create(AllowedIPAddressModel ipAddress, SSHManWeb.Shared.Models.DBRadiusPolicyModel policy, string encryptedSharedSecret)
        {
            return new PrivateIpAddressParameter() {
                TenantId = policy.TenantID,
                SubscriptionId = policy.SubscriptionID,
                PolicyId = policy.PolicyID,
                IpAddress = ipAddress.IPv6NormalizedClientAddressString(),
                SharedSecretLocation = string.Empty,
                FriendlyName = ipAddress.FriendlyName,
                EncryptedSharedSecret = encryptedSharedSecret
            };
        }

        [Required]
        [StringLength(128)]
        [JsonPropertyName("tenantId")]
        public required string TenantId { get; set; }

        [Required]
        [StringLength(128)]
        [JsonPropertyName("subscriptionId")]
        public required string SubscriptionId { get; set; }

        [Required]
        [StringLength(128)]
        [JsonPropertyName("policyId")]
        public required string PolicyId { get; set; }

        /// <summary>
        /// Limited to 64 characters, which holds the normalized address text produced by the second
        /// factory.
        /// </summary>
        [Required]
        [StringLength(64)]
        [JsonPropertyName("ipAddress")]
        public required string IpAddress { get; set; }

        [Required]
        [StringLength(256)]
        [JsonPropertyName("sharedSecretLocation")]
        public required string SharedSecretLocation { get; set; }

        /// <summary>
        /// Unlike the other members, this JSON name is PascalCase, so clients must match
        /// "EncryptedSharedSecret" exactly.
        /// </summary>
        [Required]
        [StringLength(1024)]
        [JsonPropertyName("EncryptedSharedSecret")]
        public required string EncryptedSharedSecret { get; set; }

        /// <summary>
        /// Optional and not required, so it defaults to empty; the 128-character limit still
        /// applies when set.
        /// </summary>
        [StringLength(128)]
        [JsonPropertyName("friendlyName")]
        public string FriendlyName { get; set; } = string.Empty;

    }
}
