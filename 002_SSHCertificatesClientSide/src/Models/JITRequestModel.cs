/*
 * Builds the body of an access request for one virtual machine and one port. JITRequestModel's
 * four-argument constructor creates a JITReqVirtualMachine, which copies the policy machine's id
 * and adds a RequestPort holding the port, duration and source address. The parameterless
 * constructors leave empty lists, so an instance can also be filled in by hand or by a serializer.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHCertificatesClientSide.Models
{ 
public class JITRequestModel
    {
        [JsonPropertyName("virtualMachines")]
        public List<JITReqVirtualMachine> virtualMachines { get; set; } = new List<JITReqVirtualMachine>();
        [JsonPropertyName("justification")]
        public string justification { get; set; } = "AutoRequested by EZSSH";

        public JITRequestModel()
        {

        }
        /// <summary>
        /// The argument order differs from JITReqVirtualMachine's constructor, which takes the
        /// policy first; port and duration are both int, so swapping them still compiles.
        /// </summary>
        public JITRequestModel(int port, int duration, JITListVirtualMachine jitPolicy, string ipAddress)
        {
            virtualMachines.Add(new JITReqVirtualMachine(jitPolicy, port, duration,ipAddress));
        }
    }

    public class RequestPort
    {
        public RequestPort()
        {

        }
        public RequestPort(int port, int jitDuration, string ipAddress)
        {
            number = port;
            // Formats whole hours as an ISO 8601 duration, e.g. 3 becomes "PT3H".
            duration = "PT" + jitDuration.ToString() + "H";
            allowedSourceAddressPrefix = ipAddress;

        }
        [JsonPropertyName("number")]
        public int number { get; set; }

        [JsonPropertyName("duration")]
        public string duration { get; set; }

        [JsonPropertyName("allowedSourceAddressPrefix")]
        public string allowedSourceAddressPrefix { get; set; }
    }

    public class JITReqVirtualMachine
    {
        [JsonPropertyName("ports")]
        public List<RequestPort> ports { get; set; } = new List<RequestPort>();
        public JITReqVirtualMachine()
        {

        }
        public JITReqVirtualMachine(JITListVirtualMachine jitPolicy, int port, int duration, string ipAddress)
        {
            id = jitPolicy.id;
            ports.Add(new RequestPort(port, duration, ipAddress));
        }
        [JsonPropertyName("id")]
        public string id { get; set; }
    }
}
