/*
 * Builds a smaller JSON view of a DBShieldSecurityTokenRequest. It has the same identity, type,
 * reason and decider fields as ShieldPendingSecurityTokenAssignment, but no address fields and no
 * DateDecided.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldPendingSecurityTokenRequest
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
        [JsonPropertyName("PickupInOffice")]
        public bool PickupInOffice { get; set; }
        [JsonPropertyName("ReasonForRequest")]
        public string ReasonForRequest { get; set; } = string.Empty;
        [JsonPropertyName("Decider")]
        public string Decider { get; set; } = string.Empty;
        [JsonPropertyName("DateRequested")]
        public DateTimeOffset DateRequested { get; set; }
        [JsonConstructor]
        public ShieldPendingSecurityTokenRequest() { }
        /// <summary>
        /// Null-checks the source and copies ten fields directly. The source's address values are
        /// deliberately not part of this JSON, and its string values pass through unchanged.
        /// </summary>
        public ShieldPendingSecurityTokenRequest(DBShieldSecurityTokenRequest securityTokenRequest)
        {
            ArgumentNullException.ThrowIfNull(securityTokenRequest, nameof(securityTokenRequest));
            RequestID = securityTokenRequest.RequestID;
            SecurityTokenType = securityTokenRequest.SecurityTokenType;
            Requester = securityTokenRequest.Requester;
            AssignedTo = securityTokenRequest.AssignedTo;
            BehalfSomeone = securityTokenRequest.BehalfSomeone;
            FullName = securityTokenRequest.FullName;
            PickupInOffice = securityTokenRequest.PickupInOffice;
            ReasonForRequest = securityTokenRequest.ReasonForRequest;
            Decider = securityTokenRequest.Decider;
            DateRequested = securityTokenRequest.DateRequested;
        }
    }
}
