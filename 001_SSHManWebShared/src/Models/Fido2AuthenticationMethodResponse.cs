namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// The browser's answer to a FIDO2 registration: the new public key credential.
    /// </summary>
    public class Fido2AuthenticationMethodResponse
    {
        [JsonPropertyName("publicKeyCredential")]
        public Fido2PublicKeyCredential PublicKeyCredential { get; set; }
    }

    public class Fido2PublicKeyCredential
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("response")]
        public ResponseFIDO2Response Response { get; set; }
    }
}
