/*
 * Records one access request as an event snapshot together with the action applied to it. The copy
 * constructor fills every property: it reads all but ActionPerformed from a DBAccessRequestModel
 * and takes the action label from the caller. Because the values are assigned once, reassigning a
 * property on the source afterwards does not change this event.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class SIEMSSHAction
    {
        [JsonPropertyName("ActionPerformed")]
        public string? ActionPerformed { get; set; }

        /// <summary>
        /// This is a plain DateTime, unlike the DateTimeOffset fields in the other event models, so
        /// its JSON form depends on its Kind: Z for Utc, the local offset for Local, and no offset
        /// for Unspecified. After the parameterless constructor it holds DateTime.MinValue until it
        /// is set.
        /// </summary>
        [JsonPropertyName("RequestDate")]
        public DateTime RequestDate { get; set; }

        [JsonPropertyName("RequestorFriendlyName")]
        public string? RequestorFriendlyName { get; set; }

        [JsonPropertyName("RequestorOId")]
        public string? RequestorOId { get; set; }

        [JsonPropertyName("LinuxPrincipal")]
        public string? LinuxPrincipal { get; set; }

        [JsonPropertyName("EndpointsRequested")]
        public string? EndpointsRequested { get; set; }

        [JsonPropertyName("EndpointsGrantedAccess")]
        public string? EndpointsGrantedAccess { get; set; }

        [JsonPropertyName("GrandparentPolicyID")]
        public string? GrandparentPolicyID { get; set; }

        [JsonPropertyName("ParentPolicyID")]
        public string? ParentPolicyID { get; set; }

        [JsonPropertyName("PolicyName")]
        public string? PolicyName { get; set; }

        [JsonPropertyName("PolicyType")]
        public string? PolicyType { get; set; }

        [JsonPropertyName("HoursRequested")]
        public int HoursRequested { get; set; }

        [JsonPropertyName("AditionalCert")]
        public bool AditionalCert { get; set; }

        [JsonPropertyName("CertificateSerialNumber")]
        public ulong? CertificateSerialNumber { get; set; }

        [JsonPropertyName("UserPublicKey")]
        public string? UserPublicKey { get; set; }

        [JsonPropertyName("Certificate")]
        public string? Certificate { get; set; }

        [JsonPropertyName("Approver")]
        public string? Approver { get; set; }

        [JsonPropertyName("DateApproved")]
        public DateTime? DateApproved { get; set; }

        [JsonPropertyName("Approved")]
        public bool? Approved { get; set; }

        public SIEMSSHAction() { }

        /// <summary>
        /// oldRequest is read with no null check, so callers have to pass an instance. Each
        /// assignment reads one source property and writes one target, so their order does not
        /// matter.
        /// </summary>
        public SIEMSSHAction(DBAccessRequestModel oldRequest, string action)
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
            // This is the only value not taken from the request; it stays null when the
            // parameterless constructor is used.
            ActionPerformed = action;
        }
    }
}
