/*
 * Masks secrets in free support text by replacing each match with "[redacted]". Redact runs six
 * source-generated patterns in a fixed order: PEM blocks, JWT-like tokens, client-secret-shaped
 * strings, URI passwords, name=value secret settings, then any leftover run of 41 or more
 * base64-style characters. Each pattern has a 1000 ms timeout, and a slower match throws
 * RegexMatchTimeoutException, which Redact does not catch.
 */
using System;
using System.Text.RegularExpressions;

namespace SSHManWeb.Shared.Services
{
    public static partial class SupportTextRedactionService
    {
        public const string RedactedPlaceholder = "[redacted]";

        /// <summary>
        /// Matches a setting name that contains a secret keyword, such as DbPassword or ApiKey, but
        /// not a name that is exactly yubikey or passkey. Text after the keyword must start with an
        /// uppercase letter, digit, _ or -, so TokenValue counts but tokens does not.
        /// </summary>
        private const string SecretSettingName =
            @"(?!(?:yubi|pass)key(?![A-Za-z0-9_\-]))[A-Za-z0-9_\-]{0,256}(?:password|passwd|pwd|passphrase|secret|key|token|sig|signature)" +
            @"(?:(?-i:[A-Z0-9_\-])[A-Za-z0-9_\-]{0,256})?(?![A-Za-z0-9_\-])";

        [GeneratedRegex(@"-----BEGIN [A-Z0-9 ]*-----[\s\S]*?(?:-----END [A-Z0-9 ]*-----|$)", RegexOptions.CultureInvariant, 1000)]
        private static partial Regex PemBlockRegex();

        [GeneratedRegex(
            @"\beyJ(?>[A-Za-z0-9_\-]{5,200})\." +
            @"[A-Za-z0-9_\-]{5,}\." +
            @"[A-Za-z0-9_\-]*",
            RegexOptions.CultureInvariant,
            1000)]
        private static partial Regex JwtRegex();

        /// <summary>
        /// Groups 1 and 2 keep the name and separator, and group 3 takes the value. That value may
        /// begin with another secret name and separator, then holds a quoted string or the rest of
        /// the line up to a semicolon. For example, pwd = hunter2;x=1 becomes pwd = [redacted];x=1.
        /// </summary>
        [GeneratedRegex(
            @"(?<![A-Za-z0-9_\-])(" + SecretSettingName + @")" +
            @"([\""']?\s*[=:]\s*)" +
            @"((?:([\""']?)" + SecretSettingName + @"\4\s*[=:]\s*)?" +
            @"(?:\""[^\""]*\""?|'[^']*'?|[^\s;\""'][^;\r\n]*))",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
            1000)]
        private static partial Regex SecretAssignmentRegex();

        [GeneratedRegex(
            @"\b([a-z][a-z0-9+.\-]{0,31}://[^\s:/@]{0,256}:)" +
            @"[^\s@/]{1,256}(?=@)",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
            1000)]
        private static partial Regex UriPasswordRegex();

        [GeneratedRegex(@"(?<![A-Za-z0-9_~.\-])[A-Za-z0-9_~.\-]{3}\dQ~[A-Za-z0-9_~.\-]{31,34}", RegexOptions.CultureInvariant, 1000)]
        private static partial Regex EntraClientSecretRegex();

        [GeneratedRegex(@"[A-Za-z0-9+/_\-]{41,}={0,2}", RegexOptions.CultureInvariant, 1000)]
        private static partial Regex LongBase64RunRegex();

        private static string KeepSettingNameOnly(Match secretAssignment) =>
            secretAssignment.Groups[1].Value + secretAssignment.Groups[2].Value + RedactedPlaceholder;

        public static string Redact(string? text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;

            var redacted = PemBlockRegex().Replace(text, RedactedPlaceholder);
            redacted = JwtRegex().Replace(redacted, RedactedPlaceholder);
            redacted = EntraClientSecretRegex().Replace(redacted, RedactedPlaceholder);
            redacted = UriPasswordRegex().Replace(redacted, uriPassword => uriPassword.Groups[1].Value + RedactedPlaceholder);
            redacted = SecretAssignmentRegex().Replace(redacted, KeepSettingNameOnly);
            return LongBase64RunRegex().Replace(redacted, RedactedPlaceholder);
        }
    }
}
