/*
 * Models a WebAuthn credential-creation challenge as camelCase JSON, plus the client data that
 * answers it. MicrosoftFIDO2Challenge wraps an expiry string and the publicKey options. Those
 * options nest the relying party, the user, the accepted algorithms, credentials to exclude,
 * authenticator rules and extensions. ClientJsonResponse is built on its own from a challenge
 * string and an origin, and carries the type, challenge, origin and crossOrigin members of
 * WebAuthn client data.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class MicrosoftFIDO2Challenge {
    [JsonPropertyName("challengeTimeoutDateTime")]
    public string? ChallengeTimeoutDateTime { get; set; }
    [JsonPropertyName("publicKey")]
    public FIDO2ChallengePublicKey? Fido2ChallengePublicKey { get; set; }
}
public class FIDO2ChallengePublicKey {
    [JsonPropertyName("challenge")]
    public string? Challenge { get; set; }
    [JsonPropertyName("timeout")]
    public int Timeout { get; set; }
    [JsonPropertyName("attestation")]
    public string? Attestation { get; set; }
    [JsonPropertyName("rp")]
    public FIDO2ChallengeRp? RP { get; set; }
    [JsonPropertyName("user")]
    public FIDO2ChallengeUser? User { get; set; }
    [JsonPropertyName("pubKeyCredParams")]
    public FIDO2ChallengePubKeyCredParams[]? pubKeyCredParams { get; set; }
    [JsonPropertyName("excludeCredentials")]
    public ExcludeCredentials[]? excludeCredentials { get; set; }
    [JsonPropertyName("authenticatorSelection")]
    public AuthenticatorSelection? authenticatorSelection { get; set; }
    [JsonPropertyName("extensions")]
    public FIDOChallengeExtensions? Extensions { get; set; }
}
public class FIDO2ChallengeRp {
    [JsonPropertyName("id")]
    public string? ID { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}
public class FIDO2ChallengeUser {
    [JsonPropertyName("id")]
    public string? ID { get; set; }
    [JsonPropertyName("displayName")]
    public string? DisplayName { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}
public class FIDO2ChallengePubKeyCredParams {
    [JsonPropertyName("type")]
    public string? Type { get; set; }
    /// <summary>
    /// Alg holds the numeric algorithm identifier the authenticator may use; a missing value
    /// deserializes as 0.
    /// </summary>
    [JsonPropertyName("alg")]
    public int Alg { get; set; }
}
public class ExcludeCredentials {
    [JsonPropertyName("id")]
    public string? ID { get; set; }
    [JsonPropertyName("type")]
    public string? Type { get; set; }
}
public class AuthenticatorSelection {
    [JsonPropertyName("authenticatorAttachment")]
    public string? AuthenticatorAttachment { get; set; }
    [JsonPropertyName("requireResidentKey")]
    public bool RequireResidentKey { get; set; }
    [JsonPropertyName("userVerification")]
    public string? UserVerification { get; set; }
}
public class FIDOChallengeExtensions {
    [JsonPropertyName("hmacCreateSecret")]
    public bool HmacCreateSecret { get; set; }
    [JsonPropertyName("enforceCredentialProtectionPolicy")]
    public bool EnforceCredentialProtectionPolicy { get; set; }
    [JsonPropertyName("credentialProtectionPolicy")]
    public string? CredentialProtectionPolicy { get; set; }
}
/// <summary>
/// ClientJsonResponse has no JsonPropertyName attributes, so its lower-case property names are
/// written as the JSON keys exactly as they appear, matching the client data member names.
/// </summary>
public class ClientJsonResponse {
    public ClientJsonResponse() {
        
    }
    public ClientJsonResponse(string chall, string clientOrigin) {
        this.challenge = chall;
        this.origin = clientOrigin;
    }
    /// <summary>
    /// type defaults to "webauthn.create", so every new instance describes a registration unless it
    /// is changed; crossOrigin stays false unless it is set.
    /// </summary>
    public string type { get; set; } = "webauthn.create";
    
    public string? challenge { get; set; }
    public string? origin { get; set; }
    public bool crossOrigin { get; set; }
}
