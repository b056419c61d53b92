/*
 * Returns one unblock credential for a token serial number, with its credential type and a flag
 * saying whether the FIDO2 PIN is the PUK. The empty constructor marked JsonConstructor is the one
 * used for deserialization, and the other constructor stores its four arguments unchanged.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldUnblockCredentialsResponse
    {
        [JsonPropertyName("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;

        [JsonPropertyName("CredentialType")]
        public UnblockCredentialType CredentialType { get; set; }

        [JsonPropertyName("Credential")]
        public string Credential { get; set; } = string.Empty;

        [JsonPropertyName("Fido2PinIsPuk")]
        public bool Fido2PinIsPuk { get; set; } = false;

        [JsonConstructor]
        public ShieldUnblockCredentialsResponse()
        {

        }

        public ShieldUnblockCredentialsResponse(string serialNumber, UnblockCredentialType credentialType, string credential, bool fido2PinIsPuk)
        {
            // Map
            SerialNumber = serialNumber;
            CredentialType = credentialType;
            Credential = credential;
            Fido2PinIsPuk = fido2PinIsPuk;
        }
    }
}
