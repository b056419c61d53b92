using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Builds WebAuthn clientDataJSON text for passkey flows.
/// </summary>
public static class Fido2ClientDataService
{
    private static readonly JsonSerializerOptions _clientDataOptions = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    /// <summary>
    /// Builds the registration origin implied by a relying-party ID.
    /// </summary>
    /// <param name="relyingPartyID">The configured relying-party ID, expected to be a host name.</param>
    /// <returns>The https origin advertised to the browser.</returns>
    public static string GetOriginForRelyingParty(string relyingPartyID)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(relyingPartyID);
        var trimmedRelyingPartyID = relyingPartyID.Trim();
        // Any slash is rejected, so a scheme or a path cannot enter the origin; a port such as
        // "host:8443" is still accepted.
        if (trimmedRelyingPartyID.Contains("://", StringComparison.Ordinal) || trimmedRelyingPartyID.Contains('/'))
        {
            throw new ArgumentException("The relying party ID must be a host name, not a URL", nameof(relyingPartyID));
        }

        return $"https://{trimmedRelyingPartyID}";
    }

    /// <summary>
    /// Serializes clientDataJSON for credential creation.
    /// </summary>
    /// <param name="challenge">The server-issued base64url challenge.</param>
    /// <param name="origin">The browser origin implied by the relying-party identifier.</param>
    /// <returns>A compact JSON object.</returns>
    /// <remarks>
    /// The unsafe relaxed encoder intentionally avoids unnecessary escapes, so characters such as
    /// <c>+</c> in the challenge are written as they are.
    /// </remarks>
    public static string BuildCreationClientDataJson(string challenge, string origin = "https://login.microsoft.com")
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(challenge);
        ArgumentException.ThrowIfNullOrWhiteSpace(origin);
        // Property names and their order come from ClientJsonResponse; the relaxed encoder leaves
        // characters such as '+' unescaped, so the JSON bytes hold the challenge as given.
        return JsonSerializer.Serialize(new ClientJsonResponse(challenge, origin), _clientDataOptions);
    }
}
