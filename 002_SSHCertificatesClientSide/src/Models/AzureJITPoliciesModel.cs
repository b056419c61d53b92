/*
 * Describes the JSON returned when listing just-in-time access policies, read with
 * System.Text.Json through the JsonPropertyName names. The tree runs from the top-level value list
 * to each policy, then its properties, its virtual machines and their ports. A
 * JITListVirtualMachine is what JITRequestModel takes in order to copy the machine id into a
 * request.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHCertificatesClientSide.Models
{
    public class AzureJITPoliciesModel
    {
        [JsonPropertyName("value")]
        public List<JITListValue> value { get; set; }
    }

    public class Port
    {
        [JsonPropertyName("number")]
        public int number { get; set; }

        [JsonPropertyName("protocol")]
        public string protocol { get; set; }

        [JsonPropertyName("allowedSourceAddressPrefix")]
        public string allowedSourceAddressPrefix { get; set; }

        /// <summary>
        /// Kept as the raw string from the JSON; nothing here parses it, and a missing field leaves
        /// it null.
        /// </summary>
        [JsonPropertyName("maxRequestAccessDuration")]
        public string maxRequestAccessDuration { get; set; }
    }

    public class JITListVirtualMachine
    {
        [JsonPropertyName("id")]
        public string id { get; set; }

        [JsonPropertyName("ports")]
        public List<Port> ports { get; set; }
    }

    public class JITListProperties
    {
        [JsonPropertyName("virtualMachines")]
        public List<JITListVirtualMachine> virtualMachines { get; set; }
    }

    public class JITListValue
    {
        [JsonPropertyName("kind")]
        public string kind { get; set; }

        [JsonPropertyName("properties")]
        public JITListProperties properties { get; set; }

        [JsonPropertyName("id")]
        public string id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("location")]
        public string location { get; set; }
    }
}
