namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A subject alternative name that an Apple SCEP payload requests.
    /// </summary>
    public class AppleScepSanEntry
    {
        [JsonPropertyName("Type")]
        public AppleScepSanType Type { get; set; }

        [JsonPropertyName("Value")]
        public string Value { get; set; } = string.Empty;
    }
}
