/*
 * Carries a support request: a required contact e-mail, an optional phone number, a
 * call-preference flag and a required query text. The data-annotation attributes define the rules
 * that validation code checks, and the JSON names match the property names.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SupportRequestModel
    {
        public SupportRequestModel()
        {
        }

        public SupportRequestModel(string contactEmail, string contactPhone, bool callPrefered, string supportQuery)
        {
            ContactEmail = contactEmail;
            ContactPhone = contactPhone;
            CallPrefered = callPrefered;
            SupportQuery = supportQuery;
        }

        [JsonPropertyName("ContactEmail")]
        [Required]
        [EmailAddress(ErrorMessage = "Please enter a valid e-mail")]
        public string ContactEmail { get; set; }

        [JsonPropertyName("ContactPhone")]
        [Phone(ErrorMessage = "Please enter a valid phone number")]
        public string ContactPhone { get; set; }

        [JsonPropertyName("CallPrefered")]
        public bool CallPrefered { get; set; }

        /// <summary>
        /// SupportQuery must be 10 to 3000 characters long. A 9-character text fails StringLength,
        /// a missing value fails Required, and both report the same message.
        /// </summary>
        [JsonPropertyName("SupportQuery")]
        [Required(ErrorMessage = "Please enter a description between 10 and 3000 characters")]
        [StringLength(3000, MinimumLength = 10, ErrorMessage = "Please enter a description between 10 and 3000 characters")]
        public string SupportQuery { get; set; }
    }
}
