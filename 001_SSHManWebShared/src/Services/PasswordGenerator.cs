using System.Security.Cryptography;

namespace SSHManWeb.Shared.Services
{
    /// <summary>
    /// Makes passwords from a cryptographic random source.
    /// </summary>
    public static class PasswordGenerator
    {
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        private const string Digits = "0123456789";
        private const string Symbols = "!@#$%^&*()-_=+[]{}";

        /// <summary>
        /// A password of the given length from letters and digits, and symbols when asked for.
        /// </summary>
        public static string GenerateSecurePassword(int length, bool includeSymbols)
        {
            ArgumentOutOfRangeException.ThrowIfLessThan(length, 1);
            string characters = Letters + Digits + (includeSymbols ? Symbols : string.Empty);
            return RandomNumberGenerator.GetString(characters, length);
        }
    }
}
