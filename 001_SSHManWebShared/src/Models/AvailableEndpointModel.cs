/*
 * Describes one endpoint a user can ask for access to, under a Linux principal and a policy. It is
 * built either from a principal, endpoint and policy triple or from a stored access request.
 * Equality and hashing use only Endpoint, LinuxPrincipal, FQDN and GrandpaPolicyId, so two entries
 * that differ only in hours, sudo, policy name or the Selected flag count as the same in sets,
 * dictionaries and Distinct.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AvailableEndpointModel : IEquatable<AvailableEndpointModel>
    {
        public AvailableEndpointModel()
        {
        }

        /// <summary>
        /// MaxHours and HoursRequested both start at the policy's MaxCertLength, so the requested
        /// hours begin at the most the policy allows.
        /// </summary>
        public AvailableEndpointModel(DBLinuxPrincipalModel linuxPrincipal, DBEndpointModel endpoint, DBApprovalPolicyModel accessPolicy, bool autoApproved)
        {
            LinuxPrincipal = linuxPrincipal.PrincipalName;
            Sudo = linuxPrincipal.Sudo;
            AutoApproved = autoApproved;
            MaxHours = accessPolicy.MaxCertLength;
            HoursRequested = accessPolicy.MaxCertLength;
            Endpoint = endpoint.Endpoint;
            FQDN = endpoint.FQDN;
            AzureVMName = endpoint.AzureVMName;
            PolicyId = linuxPrincipal.ParentPolicyId;
            GrandpaPolicyId = linuxPrincipal.GrandparentPolicyID;
            PolicyName = accessPolicy.PolicyName;
            PolicyType = linuxPrincipal.PolicyType;
        }

        /// <summary>
        /// Rebuilds an entry from a past request. MaxHours is set to the hours that request asked
        /// for, and FQDN and AzureVMName are not set, so they stay null. AutoApproved is true only
        /// when Approver is exactly "AutoApproved", compared ordinally and case-sensitively.
        /// </summary>
        public AvailableEndpointModel(DBAccessRequestModel accessReq)
        {
            LinuxPrincipal = accessReq.LinuxPrincipal;
            Sudo = accessReq.Sudo;
            AutoApproved = accessReq.Approver.Equals("AutoApproved");
            MaxHours = accessReq.HoursRequested;
            HoursRequested = accessReq.HoursRequested;
            Endpoint = accessReq.EndpointsRequested;
            PolicyId = accessReq.ParentPolicyID;
            GrandpaPolicyId = accessReq.GrandparentPolicyID;
            PolicyName = accessReq.PolicyName;
            PolicyType = accessReq.PolicyType;
        }

        public bool Equals(AvailableEndpointModel? other)
        {
            if (other == null) return false;
            return Endpoint == other.Endpoint
                && LinuxPrincipal == other.LinuxPrincipal
                && FQDN == other.FQDN
                && GrandpaPolicyId == other.GrandpaPolicyId;
        }

        /// <summary>
        /// Combines the same four values that Equals compares, so equal objects always produce
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(Endpoint, LinuxPrincipal, FQDN, GrandpaPolicyId);

        public override bool Equals(object? obj) => Equals(obj as AvailableEndpointModel);

        [JsonPropertyName("LinuxPrincipal")]
        public string LinuxPrincipal { get; set; }

        [JsonPropertyName("Sudo")]
        public bool Sudo { get; set; }

        [JsonPropertyName("AutoApproved")]
        public bool AutoApproved { get; set; }

        [JsonPropertyName("MaxHours")]
        public int MaxHours { get; set; }

        [JsonPropertyName("HoursRequested")]
        public int HoursRequested { get; set; }

        [JsonPropertyName("Endpoint")]
        public string Endpoint { get; set; }

        [JsonPropertyName("FQDN")]
        public string FQDN { get; set; }

        [JsonPropertyName("AzureVMName")]
        public string AzureVMName { get; set; }

        [JsonPropertyName("PolicyId")]
        public string? PolicyId { get; set; }

        [JsonPropertyName("GrandpaPolicyId")]
        public string? GrandpaPolicyId { get; set; }

        [JsonPropertyName("PolicyName")]
        public string? PolicyName { get; set; }

        [JsonPropertyName("PolicyType")]
        public string PolicyType { get; set; }

        [JsonPropertyName("Selected")]
        public bool Selected { get; set; }
    }
}
