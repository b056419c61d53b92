/*
 * Holds an audit copy of an SSH access request as a flat set of JSON-serializable properties. An
 * instance is filled either by a serializer through the empty constructor or from a stored
 * DBAccessRequestModel through the copying constructor, which moves each value field by field with
 * no conversion or validation. Each JsonPropertyName repeats its property name, so the JSON keys
 * stay fixed even if the serializer is given a naming policy such as camelCase.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AuditAccessRequestModel
    {
        public AuditAccessRequestModel()
        {
        }

        /// <summary>
        /// Copies each listed value as is, so string and nullable values that are null in the
        /// source stay null here; the argument must not be null, since its members are read
        /// directly.
        /// </summary>
        public AuditAccessRequestModel(DBAccessRequestModel oldRequest)
        {
            RequestorFriendlyName = oldRequest.RequestorFriendlyName;
            RequestorOId = oldRequest.RequestorOId;
            LinuxPrincipal = oldRequest.LinuxPrincipal;
            EndpointsRequested = oldRequest.EndpointsRequested;
            EndpointsGrantedAccess = oldRequest.EndpointsGrantedAccess;
            GrandparentPolicyID = oldRequest.GrandparentPolicyID;
            ParentPolicyID = oldRequest.ParentPolicyID;
            PolicyName = oldRequest.PolicyName;
            PolicyType = oldRequest.PolicyType;
            HoursRequested = oldRequest.HoursRequested;
            Approver = oldRequest.Approver;
            DateApproved = oldRequest.DateApproved;
            Approved = oldRequest.Approved;
            AditionalCert = oldRequest.AditionalCert;
            RequestDate = oldRequest.RequestDate;
            CertificateSerialNumber = oldRequest.CertificateSerialNumber;
            UserPublicKey = oldRequest.UserPublicKey;
            Certificate = oldRequest.Certificate;
        }

        [JsonPropertyName("RequestDate")]
        public DateTime RequestDate { get; set; }

        [JsonPropertyName("RequestorFriendlyName")]
        public string RequestorFriendlyName { get; set; }

        [JsonPropertyName("RequestorOId")]
        public string RequestorOId { get; set; }

        [JsonPropertyName("LinuxPrincipal")]
        public string LinuxPrincipal { get; set; }

        [JsonPropertyName("EndpointsRequested")]
        public string EndpointsRequested { get; set; }

        [JsonPropertyName("EndpointsGrantedAccess")]
        public string EndpointsGrantedAccess { get; set; }

        [JsonPropertyName("GrandparentPolicyID")]
        public string GrandparentPolicyID { get; set; }

        [JsonPropertyName("ParentPolicyID")]
        public string ParentPolicyID { get; set; }

        [JsonPropertyName("PolicyName")]
        public string PolicyName { get; set; }

        [JsonPropertyName("PolicyType")]
        public string PolicyType { get; set; }

        [JsonPropertyName("HoursRequested")]
        public int HoursRequested { get; set; }

        [JsonPropertyName("AditionalCert")]
        public bool AditionalCert { get; set; }

        /// <summary>
        /// Nullable, so a request with no serial number serializes as JSON null rather than 0.
        /// </summary>
        [JsonPropertyName("CertificateSerialNumber")]
        public ulong? CertificateSerialNumber { get; set; }

        [JsonPropertyName("UserPublicKey")]
        public string UserPublicKey { get; set; }

        [JsonPropertyName("Certificate")]
        public string Certificate { get; set; }

        [JsonPropertyName("Approver")]
        public string Approver { get; set; }

        [JsonPropertyName("DateApproved")]
        public DateTime? DateApproved { get; set; }

        /// <summary>
        /// Has three states, true, false or null, and the copying constructor passes the source
        /// value through unchanged, null included.
        /// </summary>
        [JsonPropertyName("Approved")]
        public bool? Approved { get; set; }
    }
}
