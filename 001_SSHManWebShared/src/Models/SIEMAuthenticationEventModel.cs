/*
 * Describes one authentication attempt for event logging and is built either by deserialization or
 * by one of three constructors that differ in where the identifiers come from. The bool
 * constructor produces a fixed test event in which the caller picks only the outcome. The
 * DBSubscriptionInfo constructor reads the subscription and tenant from that object. The long
 * constructor takes them as strings and is the only one that can set the NAS, RadSec, framed
 * address, certificate subject and TEAP fields. Any field a constructor leaves unset keeps its
 * initializer: an empty string for the two IDs, false for Successful, the creation time for
 * DateCreated, and null elsewhere.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SIEMAuthenticationEventModel
    {
        [JsonPropertyName("SubscriptionId")]
        public string SubscriptionId { get; set; } = string.Empty;

        [JsonPropertyName("RadiusSubscriptionTenantId")]
        public string RadiusSubscriptionTenantId { get; set; } = string.Empty;

        /// <summary>
        /// This is evaluated per instance, so each event carries the UTC time it was built, with a
        /// +00:00 offset; a deserialized DateCreated overrides it.
        /// </summary>
        [JsonPropertyName("DateCreated")]
        public DateTimeOffset DateCreated { get; set; } = DateTime.UtcNow;

        [JsonPropertyName("PolicyID")]
        public string? PolicyID { get; set; }

        [JsonPropertyName("AccessPolicyId")]
        public string? AccessPolicyId { get; set; }

        [JsonPropertyName("AccessPolicyName")]
        public string? AccessPolicyName { get; set; }

        /// <summary>
        /// Defaults to false, so an event whose JSON omits Successful reads as a failed attempt.
        /// </summary>
        [JsonPropertyName("Successful")]
        public bool Successful { get; set; } = false;

        [JsonPropertyName("Message")]
        public string? Message { get; set; }

        [JsonPropertyName("UserName")]
        public string? UserName { get; set; }

        [JsonPropertyName("CertificateThumbprint")]
        public string? CertificateThumbprint { get; set; }

        [JsonPropertyName("CertificateSubjectName")]
        public string? CertificateSubjectName { get; set; }

        [JsonPropertyName("Certificate")]
        public string? Certificate { get; set; }

        [JsonPropertyName("VLanName")]
        public string? VLanName { get; set; }

        [JsonPropertyName("FilterID")]
        public string? FilterID { get; set; }

        [JsonPropertyName("AuthenticationType")]
        public string? AuthenticationType { get; set; }

        [JsonPropertyName("RequestingIP")]
        public string? RequestingIP { get; set; }

        [JsonPropertyName("RADIUSIP")]
        public string? RADIUSIP { get; set; }

        [JsonPropertyName("NasIpAddress")]
        public string? NasIpAddress { get; set; }

        [JsonPropertyName("NasIdentifier")]
        public string? NasIdentifier { get; set; }

        [JsonPropertyName("RadsecCertificate")]
        public string? RadsecCertificate { get; set; }

        [JsonPropertyName("FramedIpAddress")]
        public string? FramedIpAddress { get; set; }

        [JsonPropertyName("TeapSessionId")]
        public string? TeapSessionId { get; set; }

        [JsonPropertyName("TeapStage")]
        public string? TeapStage { get; set; }

        [JsonPropertyName("TeapOutcome")]
        public string? TeapOutcome { get; set; }

        // Empty parameterless constructor required for deserialization
        public SIEMAuthenticationEventModel() { }

        // Constructor for the default "test" message
        public SIEMAuthenticationEventModel(bool test)
        {
            // Only these twelve properties and Successful are filled; FilterID, Certificate,
            // CertificateSubjectName and the NAS, RadSec, framed address and TEAP fields stay
            // null. For example, new SIEMAuthenticationEventModel(false) yields an unsuccessful
            // event with the same fixed text.
            SubscriptionId = "00000000-0000-0000-0000-000000000000";
            RadiusSubscriptionTenantId = "00000000-0000-0000-0000-000000000000";
            AuthenticationType = "TestingSIEMConnection";
            Message = "TestingSIEMConnection";
            CertificateThumbprint = "TestingSIEMConnection";
            VLanName = "TestingSIEMConnection";
            RequestingIP = "TestingSIEMConnection";
            RADIUSIP = "TestingSIEMConnection";
            UserName = "TestingSIEMConnection";
            PolicyID = "00000000-0000-0000-0000-000000000000";
            AccessPolicyId = "00000000-0000-0000-0000-000000000000";
            AccessPolicyName = "TestingSIEMConnection";
            Successful = test;
        }

        /// <summary>
        /// The parameters are mostly positional strings, so swapping two of them still compiles.
        /// Here certificatePEM comes before successful and certificateThumbprint, in a different
        /// order from the long constructor, and named arguments keep them aligned.
        /// </summary>
        public SIEMAuthenticationEventModel(DBSubscriptionInfo dbSubscriptionInfo, string userName, string requestingIP, string radiusIP, string authenticationType,
            string policyID, string accessPolicyID, string accessPolicyName, string certificatePEM, bool successful, string certificateThumbprint, string vLanName, string filterID, string message = "")
        {
            // Members of dbSubscriptionInfo are read directly, so it has to be an instance. The
            // message parameter defaults to an empty string rather than null.
            SubscriptionId = dbSubscriptionInfo.SubscriptionId;
            RadiusSubscriptionTenantId = dbSubscriptionInfo.TenantId;
            UserName = userName;
            RequestingIP = requestingIP;
            RADIUSIP = radiusIP;
            AuthenticationType = authenticationType;
            PolicyID = policyID;
            AccessPolicyId = accessPolicyID;
            AccessPolicyName = accessPolicyName;
            Successful = successful;
            Message = message;
            FilterID = filterID;
            CertificateThumbprint = certificateThumbprint;
            // The PEM text goes into Certificate. This constructor never sets
            // CertificateSubjectName or the NAS, RadSec, framed address and TEAP properties, so
            // they stay null.
            Certificate = certificatePEM;
            VLanName = vLanName;
        }

        /// <summary>
        /// Every trailing optional parameter defaults to null, so callers who skip the NAS and TEAP
        /// arguments get null in the JSON. accessPolicyId, accessPolicyName, filterID and vlanName
        /// are nullable but still have to be passed explicitly.
        /// </summary>
        public SIEMAuthenticationEventModel(
            string subscriptionId,
            string tenantId,
            string userName,
            string requestingIP,
            string radiusIP,
            string authenticationType,
            string policyID,
            string? accessPolicyId,
            string? accessPolicyName,
            string? filterID,
            string? vlanName,
            bool successful,
            string message,
            string? certificatePam = null,
            string? certificateThumbprint = null,
            string? certificateSubjectName = null,
            string? nasIpAddress = null,
            string? nasIdentifier = null,
            string? radsecCertificate = null,
            string? framedIpAddress = null,
            string? teapSessionId = null,
            string? teapStage = null,
            string? teapOutcome = null)
        {
            SubscriptionId = subscriptionId;
            RadiusSubscriptionTenantId = tenantId;
            UserName = userName;
            RequestingIP = requestingIP;
            RADIUSIP = radiusIP;
            AuthenticationType = authenticationType;
            PolicyID = policyID;
            AccessPolicyId = accessPolicyId;
            AccessPolicyName = accessPolicyName;
            FilterID = filterID;
            VLanName = vlanName;
            Successful = successful;
            Message = message;
            // The parameter named certificatePam fills the same Certificate property that the
            // DBSubscriptionInfo constructor fills from certificatePEM.
            Certificate = certificatePam;
            CertificateThumbprint = certificateThumbprint;
            CertificateSubjectName = certificateSubjectName;
            NasIpAddress = nasIpAddress;
            NasIdentifier = nasIdentifier;
            RadsecCertificate = radsecCertificate;
            FramedIpAddress = framedIpAddress;
            TeapSessionId = teapSessionId;
            TeapStage = teapStage;
            TeapOutcome = teapOutcome;
        }
    }
}
