/*
 * Holds four counts reported after a data purge: verification attempts, verification sessions,
 * verifications and unblock requests.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentityDataPurgeResult
    {
        [JsonConstructor]
        public ShieldIdentityDataPurgeResult()
        {
        }

        /// <summary>
        /// Assigns the four counts in order. The parameterless path leaves them all at 0, which
        /// reads the same as a purge that removed nothing.
        /// </summary>
        public ShieldIdentityDataPurgeResult(int verificationAttempts,
            int verificationSessions,
            int verifications,
            int unblockRequests)
        {
            VerificationAttempts = verificationAttempts;
            VerificationSessions = verificationSessions;
            Verifications = verifications;
            UnblockRequests = unblockRequests;
        }

        [JsonPropertyName("VerificationAttempts")]
        public int VerificationAttempts { get; set; }

        [JsonPropertyName("VerificationSessions")]
        public int VerificationSessions { get; set; }

        [JsonPropertyName("Verifications")]
        public int Verifications { get; set; }

        [JsonPropertyName("UnblockRequests")]
        public int UnblockRequests { get; set; }
    }
}
