/*
 * Reports whether an API call succeeded, with an optional message. The parameterless constructor
 * serves JSON deserialization, and the flag-only constructor leaves Message null.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class APIResultModel
    {
        public APIResultModel(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public APIResultModel()
        {
        }

        public APIResultModel(bool success)
        {
            Success = success;
        }

        [JsonPropertyName("Success")]
        public bool Success { get; set; }
        [JsonPropertyName("Message")]
        public string Message { get; set; }
    }
}
