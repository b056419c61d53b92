/*
 * Holds one virtual machine's id, name, OS type, public IP, FQDN and location, with no behaviour.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models {
    public class AzureRawResource {
        public string vmId { get; set; }
        public string vmName { get; set; }
        public string OSType { get; set; }
        public string publicIpAddress { get; set; }
        public string fqdn { get; set; }
        public string location { get; set; }
    }
}
