/*
 * Holds one accounting record as a flat set of JSON-named properties and has no behavior of its
 * own, so it is filled either through its setters or by System.Text.Json deserialization. Each
 * JsonPropertyName fixes the wire key to the property's own spelling, so a global naming policy
 * such as camelCase does not rename any of them.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SIEMAccountingModel
    {
        [JsonPropertyName("SubscriptionId")]
        public string? SubscriptionId { get; set; }

        [JsonPropertyName("RadiusSubscriptionTenantId")]
        public string? RadiusSubscriptionTenantId { get; set; }

        /// <summary>
        /// The initializer runs for each new instance, so an object carries the UTC time it was
        /// created, serialized with a +00:00 offset; a DateCreated value in incoming JSON replaces
        /// it.
        /// </summary>
        [JsonPropertyName("DateCreated")]
        public DateTimeOffset DateCreated { get; set; } = DateTime.UtcNow;

        [JsonPropertyName("AcctSessionId")]
        public string AcctSessionId { get; set; } = string.Empty;

        [JsonPropertyName("UserName")]
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// These counters are uint, so System.Text.Json throws when the JSON holds a negative
        /// number or one above 4294967295 rather than wrapping it.
        /// </summary>
        [JsonPropertyName("AcctStatusType")]
        public uint AcctStatusType { get; set; }

        [JsonPropertyName("ServiceType")]
        public uint ServiceType { get; set; }

        [JsonPropertyName("NasIpAddress")]
        public string NasIpAddress { get; set; } = string.Empty;

        [JsonPropertyName("NasPortType")]
        public uint NasPortType { get; set; }

        [JsonPropertyName("AcctDelayTime")]
        public uint AcctDelayTime { get; set; }

        [JsonPropertyName("AcctInputOctets")]
        public uint AcctInputOctets { get; set; }

        [JsonPropertyName("AcctOutputOctets")]
        public uint AcctOutputOctets { get; set; }

        [JsonPropertyName("AcctAuthentic")]
        public uint AcctAuthentic { get; set; }

        [JsonPropertyName("AcctSessionTime")]
        public uint AcctSessionTime { get; set; }

        [JsonPropertyName("AcctMultiSessionId")]
        public string AcctMultiSessionId { get; set; } = string.Empty;

        /// <summary>
        /// Unlike the numeric counters around it, this is a string, so a bare JSON number under
        /// this key fails deserialization instead of being converted.
        /// </summary>
        [JsonPropertyName("AcctLinkCount")]
        public string AcctLinkCount { get; set; } = string.Empty;

        [JsonPropertyName("AcctInputPackets")]
        public uint AcctInputPackets { get; set; }

        [JsonPropertyName("AcctOutputPackets")]
        public uint AcctOutputPackets { get; set; }

        [JsonPropertyName("AcctTerminateCause")]
        public uint AcctTerminateCause { get; set; }
    }
}
