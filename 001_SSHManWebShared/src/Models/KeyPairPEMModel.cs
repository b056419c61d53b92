/*
 * Carries a private and public key as PEM text under matching JSON names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class KeyPairPEMModel
{
    [JsonPropertyName("PrivateKey")]
    public string PrivateKey { get; set; } = null!;

    [JsonPropertyName("PublicKey")]
    public string PublicKey { get; set; } = null!;
}
