/*
 * Projects a DBShieldSecurityTokenRequest into a JSON view that includes the address fields and
 * the decision details. It differs from ShieldPendingSecurityTokenRequest by also carrying Address
 * through ZipCode, plus DateDecided.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldPendingSecurityTokenAssignment
    {
        [JsonPropertyName("RequestID")]
        public string RequestID { get; set; } = string.Empty;
        [JsonPropertyName("SecurityTokenType")]
        public string SecurityTokenType { get; set; } = string.Empty;
        [JsonPropertyName("Requester")]
        public string Requester { get; set; } = string.Empty;
        [JsonPropertyName("AssignedTo")]
        public string AssignedTo { get; set; } = string.Empty;
        [JsonPropertyName("BehalfSomeone")]
        public bool BehalfSomeone { get; set; }
        [JsonPropertyName("FullName")]
        public string FullName { get; set; } = string.Empty;
        [JsonPropertyName("Address")]
        public string Address { get; set; } = string.Empty;
        [JsonPropertyName("City")]
        public string City { get; set; } = string.Empty;
        [JsonPropertyName("State")]
        public string State { get; set; } = string.Empty;
        [JsonPropertyName("Country")]
        public string Country { get; set; } = string.Empty;
        [JsonPropertyName("ZipCode")]
        public string ZipCode { get; set; } = string.Empty;
        [JsonPropertyName("PickupInOffice")]
        public bool PickupInOffice { get; set; }
        [JsonPropertyName("ReasonForRequest")]
        public string ReasonForRequest { get; set; } = string.Empty;
        [JsonPropertyName("Decider")]
        public string Decider { get; set; } = string.Empty;
        /// <summary>
        /// Non-nullable, so it is DateTimeOffset.MinValue when absent from the JSON, while
        /// DateDecided below can be null.
        /// </summary>
        [JsonPropertyName("DateRequested")]
        public DateTimeOffset DateRequested { get; set; }
        [JsonPropertyName("DateDecided")]
        public DateTimeOffset? DateDecided { get; set; }
        [JsonConstructor]
        public ShieldPendingSecurityTokenAssignment() { }
        /// <summary>
        /// Null-checks the source, then copies sixteen fields one to one. The string values are
        /// copied as they are, with no fallback like the one ShieldPendingUnblockRequest uses for
        /// Requester. A field added to the source or to this class needs a line here.
        /// </summary>
        public ShieldPendingSecurityTokenAssignment(DBShieldSecurityTokenRequest securityTokenRequest)
        {
            ArgumentNullException.ThrowIfNull(securityTokenRequest, nameof(securityTokenRequest));
            RequestID = securityTokenRequest.RequestID;
            SecurityTokenType = securityTokenRequest.SecurityTokenType;
            Requester = securityTokenRequest.Requester;
            AssignedTo = securityTokenRequest.AssignedTo;
            BehalfSomeone = securityTokenRequest.BehalfSomeone;
            FullName = securityTokenRequest.FullName;
            Address = securityTokenRequest.Address;
            City = securityTokenRequest.City;
            State = securityTokenRequest.State;
            Country = securityTokenRequest.Country;
            ZipCode = securityTokenRequest.ZipCode;
            PickupInOffice = securityTokenRequest.PickupInOffice;
            ReasonForRequest = securityTokenRequest.ReasonForRequest;
            Decider = securityTokenRequest.Decider;
            DateRequested = securityTokenRequest.DateRequested;
            DateDecided = securityTokenRequest.DateDecided;
        }
    }
}
