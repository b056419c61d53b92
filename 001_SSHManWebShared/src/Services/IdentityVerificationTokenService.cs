using System.Security.Cryptography;
using System.Text;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Provides DBShield identity verification token hashing and matching helpers.
/// </summary>
public static class IdentityVerificationTokenService
{
    /// <summary>
    /// Gets the safe audit identifier for an identity provider ID token.
    /// </summary>
    /// <param name="idToken">The identity provider ID token.</param>
    /// <returns>A lowercase SHA-256 audit ID, or an empty string for a blank token.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="idToken"/> is <see langword="null"/>.</exception>
    public static string GetAuditID(string idToken)
    {
        ArgumentNullException.ThrowIfNull(idToken);
        // Whitespace-only tokens give an empty ID instead of the exception HashSecret would throw.
        return string.IsNullOrWhiteSpace(idToken) ? string.Empty : HashSecret(idToken);
    }

    /// <summary>
    /// Hashes a DBShield verification token secret.
    /// </summary>
    /// <param name="secret">The plain-text secret.</param>
    /// <returns>The lowercase SHA-256 hash.</returns>
    public static string HashSecret(string secret)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(secret);

        byte[] bytes = Encoding.UTF8.GetBytes(secret);
        byte[] hash = SHA256.HashData(bytes);
        // Stored hashes must be lowercase hex; an uppercase stored hash never matches in
        // IsSecretMatch.
        return Convert.ToHexStringLower(hash);
    }

    /// <summary>
    /// Checks a DBShield verification token secret against a stored hash.
    /// </summary>
    /// <param name="secret">The plain-text secret.</param>
    /// <param name="storedHash">The stored SHA-256 hash.</param>
    /// <returns>Whether the secret hashes to the stored hash.</returns>
    public static bool IsSecretMatch(string secret, string storedHash)
    {
        // A null stored hash throws, while a blank one returns false.
        ArgumentNullException.ThrowIfNull(storedHash);

        if (string.IsNullOrWhiteSpace(secret) || string.IsNullOrWhiteSpace(storedHash))
        {
            return false;
        }

        byte[] secretHash = Encoding.UTF8.GetBytes(HashSecret(secret));
        byte[] expectedHash = Encoding.UTF8.GetBytes(storedHash);
        // Compares the hex text rather than raw bytes; FixedTimeEquals returns false at once for
        // unequal lengths.
        return CryptographicOperations.FixedTimeEquals(secretHash, expectedHash);
    }
}
