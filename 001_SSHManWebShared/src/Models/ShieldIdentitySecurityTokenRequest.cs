/*
 * Turns a stored security token request into its client view by copying the request, requester,
 * assignee, decision and tracking data. It also adds two flags computed by the caller. Approved
 * and DateDecided are both nullable, so a request with no decision can carry null for each instead
 * of false and a default date.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldIdentitySecurityTokenRequest
    {
        [JsonConstructor]
        public ShieldIdentitySecurityTokenRequest()
        {
        }

        /// <summary>
        /// Throws on a null request. FiledByUser and ForUser come only from the caller, so the same
        /// row yields different views depending on the flags passed.
        /// </summary>
        public ShieldIdentitySecurityTokenRequest(DBShieldSecurityTokenRequest securityTokenRequest,
            bool filedByUser,
            bool forUser)
        {
            ArgumentNullException.ThrowIfNull(securityTokenRequest);

            RequestID = securityTokenRequest.RequestID;
            SecurityTokenType = securityTokenRequest.SecurityTokenType;
            Requester = securityTokenRequest.Requester;
            AssignedTo = securityTokenRequest.AssignedTo;
            BehalfSomeone = securityTokenRequest.BehalfSomeone;
            Decider = securityTokenRequest.Decider;
            Approved = securityTokenRequest.Approved;
            DateRequested = securityTokenRequest.DateRequested;
            DateDecided = securityTokenRequest.DateDecided;
            // This is the only field with a null fallback: a null tracking number becomes an empty
            // string. The other strings are copied as they are.
            TrackingNumber = securityTokenRequest.TrackingNumber ?? string.Empty;
            FiledByUser = filedByUser;
            ForUser = forUser;
        }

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

        [JsonPropertyName("Decider")]
        public string Decider { get; set; } = string.Empty;

        [JsonPropertyName("Approved")]
        public bool? Approved { get; set; }

        [JsonPropertyName("DateRequested")]
        public DateTimeOffset DateRequested { get; set; }

        [JsonPropertyName("DateDecided")]
        public DateTimeOffset? DateDecided { get; set; }

        [JsonPropertyName("TrackingNumber")]
        public string TrackingNumber { get; set; } = string.Empty;

        [JsonPropertyName("FiledByUser")]
        public bool FiledByUser { get; set; }

        [JsonPropertyName("ForUser")]
        public bool ForUser { get; set; }
    }
}
