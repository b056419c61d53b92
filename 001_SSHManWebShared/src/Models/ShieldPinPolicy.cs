/*
 * Carries the PIN rules read from a DBShieldIdentitySubParent as JSON: retry count, minimum
 * length, which character classes apply, and a list of blocked PINs.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldPinPolicy
    {
        [JsonPropertyName("PinRetries")]
        public int PinRetries { get; set; }
        [JsonPropertyName("MinPinLength")]
        public int MinPinLength { get; set; }
        [JsonPropertyName("UpperCasePin")]
        public bool UpperCasePin { get; set; }
        [JsonPropertyName("LowerCasePin")]
        public bool LowerCasePin { get; set; }
        [JsonPropertyName("NumbersPin")]
        public bool NumbersPin { get; set; }
        [JsonPropertyName("SpecialCharactersPin")]
        public bool SpecialCharactersPin { get; set; }
        /// <summary>
        /// Empty by default, so a policy deserialized without BlockedPins yields an empty list, not
        /// null.
        /// </summary>
        [JsonPropertyName("BlockedPins")]
        public List<string> BlockedPins { get; set; } = new();
        [JsonConstructor]
        public ShieldPinPolicy() { }
        /// <summary>
        /// Null-checks both arguments before use. The six rule values are copied from
        /// identityParent, and blockedPins is stored by reference, so later edits to that list show
        /// here.
        /// </summary>
        public ShieldPinPolicy(DBShieldIdentitySubParent identityParent, List<string> blockedPins)
        {
            ArgumentNullException.ThrowIfNull(identityParent, nameof(identityParent));
            ArgumentNullException.ThrowIfNull(blockedPins, nameof(blockedPins));
            PinRetries = identityParent.PinRetries;
            MinPinLength = identityParent.MinPinLength;
            UpperCasePin = identityParent.UpperCasePin;
            LowerCasePin = identityParent.LowerCasePin;
            NumbersPin = identityParent.NumbersPin;
            SpecialCharactersPin = identityParent.SpecialCharactersPin;
            BlockedPins = blockedPins;
        }
    }
}
