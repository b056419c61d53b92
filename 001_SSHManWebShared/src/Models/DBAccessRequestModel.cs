using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model representing audit logs of access requests for the 'sshAccessLogs' Azure Table Storage table. PartitionKey is the subscriptionID and RowKey is the Azure Table Storage index (RowKey) associated with the stored certificate (Serial Number). A new record will be created during issuance of a certificate to record request details. Another record will be appended when information is revoked and when the approved certificate is downloaded.
    /// </summary>
    public class DBAccessRequestModel : IEquatable<DBAccessRequestModel>
    {
        /// <summary>
        /// The client defined unique ID of the certificate request, a unique identifier that helps to correlate all audit events against each other. Example event ID - sshRequestApproved. This ID will be refelective of the ID used to uniqily identify events in the Data Update queue, which will be the same ID of the certificate request which initially lodges event data.
        /// </summary>
        [Required]
        [Key]
        [JsonPropertyName("RequestId")]
        public string RequestId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// The tenant ID of the tenant requesting the certificate.
        /// </summary>
        [Required]
        [JsonPropertyName("TenantId")]
        public string? TenantId { get; set; }

        /// <summary>
        /// The date the certificate request was made during submission of a remote access request through the client.
        /// </summary>
        [Required]
        [JsonPropertyName("RequestDate")]
        public DateTime RequestDate { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// The friendly name of the user requesting access.
        /// </summary>
        [Required]
        [JsonPropertyName("RequestorFriendlyName")]
        public string? RequestorFriendlyName { get; set; }

        /// <summary>
        /// The Entra ID (OID) of the user requesting access, which is the common identifier across Microsoft cloud/edge services.
        /// </summary>
        [Required]
        [JsonPropertyName("RequestorOId")]
        public string? RequestorOId { get; set; }

        /// <summary>
        /// The Linux OS username, representing the Linux OS account the Principal claim attribute was set to in the issued access certificate.
        /// </summary>
        [Required]
        [JsonPropertyName("LinuxPrincipal")]
        public string? LinuxPrincipal { get; set; }

        /// <summary>
        /// Whether the issued access certificate was requested with sudo rights.
        /// </summary>
        [Required]
        [JsonPropertyName("Sudo")]
        public bool Sudo { get; set; }

        /// <summary>
        /// Echo of the Target ('target') resource match requested in the certificate request, representing the resources that the user requested an access certificate claims attribute for.
        /// </summary>
        [JsonPropertyName("EndpointsRequested")]
        public string? EndpointsRequested { get; set; }

        /// <summary>
        /// The resources the user was granted access to in thier access certificate.
        /// </summary>
        [JsonPropertyName("EndpointsGrantedAccess")]
        public string? EndpointsGrantedAccess { get; set; }

        /// <summary>
        /// The grandparent access policy ID, which is the ID of the 'parent' of the parent policy of the eligable access policy. Will be set to 'default' if a user inherits their access policy from the root class.
        /// </summary>
        [Required]
        [JsonPropertyName("GrandparentPolicyID")]
        public string? GrandparentPolicyID { get; set; }

        /// <summary>
        /// The parent access policy ID, which is the ID of the parent policy of the eligable access policy. Will be set to 'default' if a user inherits their access policy from the root class.
        /// </summary>
        [Required]
        [JsonPropertyName("ParentPolicyID")]
        public string? ParentPolicyID { get; set; }

        /// <summary>
        /// The name of the policy that the request was evaluated against.
        /// </summary>
        [Required]
        [JsonPropertyName("PolicyName")]
        public string? PolicyName { get; set; }

        /// <summary>
        /// The type of policy that a request was evaluated against, which can be one of the following values: programmaticPolicy, approvalPolicyAAD, approvalPolicyAzure, whitelistPolicy. This property is important as dictates how the APIM policy will enforce the policy on the request. The programmaticPolicy is the maximum access a user/service principal can get through the service and is enforced in the APIM policy code and is evaluated against when the HTTP_X_MS_CLIENT_PRINCIPAL header is set. The approvalPolicyAAD is an enforced policy based on the users Entra ID group membership and is evaluated against when the HTTP_X_MS_CLIENT_PRINCIPAL header is set, The approvalPolicyAzure is an enforced policy based on the user having Owner, Contributor or User Access Adminitrator access where the HTTP_X_MS_CLIENT_PRINCIPAL-ID is evaluated against. The whitelistPolicy encompasses policies where access is pre-approved, such as the service principal access defined in the programmaticPolicy and the base policy defined in the DBServiceTeierModel class.
        /// </summary>
        [Required]
        [JsonPropertyName("PolicyType")]
        public string? PolicyType { get; set; }

        /// <summary>
        /// The number of hours the user requested in their access certificate.
        /// </summary>
        [Required]
        [JsonPropertyName("HoursRequested")]
        public int HoursRequested { get; set; }

        /// <summary>
        /// Whether the request was for an additional certificate. If true, then the request was a request for an additional access certificate in addition to the approved access certificate.
        /// </summary>
        [JsonPropertyName("AditionalCert")]
        public bool AditionalCert { get; set; }

        /// <summary>
        /// APPLICABLE WHERE APPROVAL IS REQUIRED - The expiry date of the access certificate. If the request was approved, then this should contain the date and time the certificate expires.
        /// </summary>
        [JsonPropertyName("ExpiryTime")]
        public DateTime? ExpiryTime { get; set; }

        /// <summary>
        /// The approver of the request, which this should be, even in simple scenarios, to indicate that the caller had the required approval authority to allow the request. Use the term AutoApproved, if simple access in a simple scenario or the user had a pre-approved policy assignment based on group membership.
        /// </summary>
        [JsonPropertyName("Approver")]
        public string? Approver { get; set; }

        /// <summary>
        /// The access certificate itself, which conatins the public key of the client key pair and the signed certificate, in PEM format.
        /// </summary>
        [JsonPropertyName("Certificate")]
        public string? Certificate { get; set; }

        /// <summary>
        /// The public key of the user's self-generated RSA or ECC key pair (Base64-encoded X.509 SubjectPublicKeyInfo).
        /// </summary>
        [JsonPropertyName("UserPublicKey")]
        public string? UserPublicKey { get; set; }

        /// <summary>
        /// The unique serial/index number of the access certificate, for lookups during revocation, as well as for audit logging purposes.
        /// </summary>
        [JsonPropertyName("CertificateSerialNumber")]
        public ulong? CertificateSerialNumber { get; set; }

        /// <summary>
        /// APPLICABLE WHERE APPROVAL IS REQUIRED - The date the request was approved.
        /// </summary>
        [JsonPropertyName("DateApproved")]
        public DateTime? DateApproved { get; set; }

        /// <summary>
        /// Whether the request was approved. The Approved property is set to null during the processing routine of an access certificate and updated upon asynchronous processing.
        /// </summary>
        [JsonPropertyName("Approved")]
        public bool? Approved { get; set; } // true = approved, false = rejected


        /// <summary>
        /// Initialises a new empty instance of the DBAccessRequestModel class.
        /// </summary>
        public DBAccessRequestModel()
        {

        }

        /// <summary>
        /// Constructor that returns an instance of the DBAccessRequestModel class with the AzureCA, Service Administrator and eduroamPolicy Administrator approval workflows. Auto-approval related properties are only populated where relevant - i.e. for services that auto-approve and the user is eligible for auto-approval.
        /// </summary>
        /// <param name="certAccessResponse">Certificate request response from the API POST method (internal response model) containing information about the status of the request and the ultimate response about the decision made my the SSHMan App regarding the requested access certificate during the approval processing of a certificate request.</param>
        /// <param name="userInfoFromClaims">The user information extracted from the request, relating to the user the HTTP_X_MS_CLIENT_PRINCIPAL and HTTP_X_MS_CLIENT_PRINCIPAL_IDclaims are deserialised to.</param>
        /// <param name="certRequest">Certificate request model containing user input into the certificate request payload POST body that is received on the API request method.</param>
        /// <param name="aditionalCert">Request for an an additional cert over and above that approved by the standard approval processes - related to the ("aditional":true) previously hosted by the broker plugin that is now reserved for future use for the Entra PKI admins role.</param>
        public DBAccessRequestModel(InternalCertAccessResponseModel certAccessResponse, UserInfoFromClaimsModel userInfoFromClaims, CertAccessRequestModel certRequest, bool aditionalCert)
        {
            //Response from the access request - used for declaring the Request ID
            RequestId = certAccessResponse.RequestId;

            //User information - Tenancy and User attribute elements required for DB Access request
            TenantId = userInfoFromClaims.TenantId;
            // The requester name and OID come from the caller's claims rather than the request
            // body, so the audit row records the authenticated identity.
            RequestorFriendlyName = userInfoFromClaims.UserName;
            RequestorOId = userInfoFromClaims.UserGuid;

            //Certificate Access Request information - Linux Principal and Sudo requested
            LinuxPrincipal = certRequest.LinuxPrincipal;
            // Sudo is taken from the response, not from the request, so the record shows the sudo
            // right actually granted.
            Sudo = certAccessResponse.Sudo;

            //Echo of the requested endpoints and the granted endpoints in the Certificate Access Response - initial population, no sanitisation here as this is an audit table - sanitisation applied at the Certificate preparation stage only.
            EndpointsRequested = certRequest.Endpoint;
            // Granted endpoints are flattened into one comma-separated string for the table
            // column; for example, endpoints a and b become "a,b", and an empty list gives an
            // empty string.
            EndpointsGrantedAccess = string.Join(",", certAccessResponse.Endpoints);

            //Approval Policy applicable for eligibility against the request
            GrandparentPolicyID = certAccessResponse.GrandParentPolicyID;
            // These policy fields are the ones Equals compares, so they must be copied faithfully
            // for duplicate detection to work.
            ParentPolicyID = certAccessResponse.ParentPolicyID;
            PolicyName = certAccessResponse.PolicyName;
            PolicyType = certAccessResponse.PolicyType;

            //The number of hours the user requested
            HoursRequested = certRequest.CertLength;

            //If a certificate is also requested, then the request will be true - this is for certificate management admin approvals.
            AditionalCert = aditionalCert;

            //Update the fields for certificate expiry, date approval, approver and certificate information if the status of the request was "AutoApproved" - NOTE, declines are not logged here.
            if (certAccessResponse.AccessStatus.Equals("AutoApproved", StringComparison.InvariantCultureIgnoreCase))
            {
                // Expiry is worked out from the current UTC time plus the requested hours; for
                // example, an 8 hour request made at 10:00 UTC expires at 18:00 UTC. The clock is
                // read separately for ExpiryTime and DateApproved, so the two values can differ by
                // a few ticks.
                ExpiryTime = DateTime.UtcNow.AddHours(certRequest.CertLength);
                // The literal "AutoApproved" marks approvals that involved no human approver. Any
                // other status leaves Approved null, so the row is still pending for later
                // processing.
                Approver = "AutoApproved";
                DateApproved = DateTime.UtcNow;
                Approved = true;

                //Only inject the certificate properties when certificate content is present.
                if (!string.IsNullOrWhiteSpace(certAccessResponse.Certificate))
                {
                    // The certificate, serial number and public key are written together or not at
                    // all, so a row never holds a serial number without its certificate.
                    Certificate = certAccessResponse.Certificate;
                    CertificateSerialNumber = certAccessResponse.SerialNumber;
                    UserPublicKey = certRequest.UserPublicKey;
                }
            }
        }

        /// <summary>
        /// Constructor that returns an instance of the DBAccessRequestModel class with the AAD Group Membership approval workflows, carrying over the approval details of a prior request.
        /// </summary>
        /// <param name="oldRequest">The prior certificate request, which is used to populate the AD Group Membership certificate request with the information required to continue processing in a similar fashion as an approved request under the other technical routines. This includes the Approver, approval date and expiry date.</param>
        /// <param name="certAccessResponse">Certificate request response from the API POST method (internal response model) containing information about the status of the request and the ultimate response about the decision made my the SSHMan App regarding the requested access certificate during the approval processing of a certificate request.</param>
        /// <param name="userInfoFromClaims">The user information extracted from the request, relating to the user the HTTP_X_MS_CLIENT_PRINCIPAL and HTTP_X_MS_CLIENT_PRINCIPAL_IDclaims are deserialised to.</param>
        /// <param name="certRequest">Certificate request model containing user input into the certificate request payload POST body that is received on the API request method.</param>
        public DBAccessRequestModel(DBAccessRequestModel oldRequest, InternalCertAccessResponseModel certAccessResponse, UserInfoFromClaimsModel userInfoFromClaims, CertAccessRequestModel certRequest)
        {
            //Response from the access request - used for declaring the Request ID
            RequestId = certAccessResponse.RequestId;

            //User information - Tenancy and User attribute elements required for DB Access request
            TenantId = userInfoFromClaims.TenantId;
            // As in the other constructor, the requester identity comes from the claims rather
            // than the request body.
            RequestorFriendlyName = userInfoFromClaims.UserName;
            RequestorOId = userInfoFromClaims.UserGuid;

            //Certificate Access Request information - Linux Principal and Sudo requested
            LinuxPrincipal = certRequest.LinuxPrincipal;
            // Sudo reflects the right actually granted in this response, not what the user asked
            // for.
            Sudo = certAccessResponse.Sudo;

            //Echo of the requested endpoints and the granted endpoints in the Certificate Access Response - initial population, no sanitisation here as this is an audit table - sanitisation applied at the Certificate preparation stage only.
            EndpointsRequested = certRequest.Endpoint;
            // Granted endpoints are joined with commas into one column, matching the format of the
            // other constructor.
            EndpointsGrantedAccess = string.Join(",", certAccessResponse.Endpoints);

            //Approval Policy applicable for eligibility against the request
            GrandparentPolicyID = certAccessResponse.GrandParentPolicyID;
            // These policy IDs feed Equals, so they must match the values written by the first
            // constructor for the same policy.
            ParentPolicyID = certAccessResponse.ParentPolicyID;
            PolicyName = certAccessResponse.PolicyName;
            PolicyType = certAccessResponse.PolicyType;

            //The number of hours the user requested
            HoursRequested = certRequest.CertLength;

            //Add the expiry time from the prior request references, as that is what is sent back in the response (old request)
            ExpiryTime = oldRequest.ExpiryTime;

            //Get the value of the approver from the prior request (old request)
            Approver = oldRequest.Approver;

            //Get the date approved from the prior request (old request)
            DateApproved = oldRequest.DateApproved;

            //Mark the request as approved.
            Approved = true;

            //Only inject the certificate properties when certificate content is present.
            if (!string.IsNullOrWhiteSpace(certAccessResponse.Certificate))
            {
                // Certificate fields are filled only when the response carries certificate
                // content; otherwise they stay null.
                Certificate = certAccessResponse.Certificate;
                CertificateSerialNumber = certAccessResponse.SerialNumber;
                UserPublicKey = certRequest.UserPublicKey;
            }

            //As this is a follow up request for additional information, set AditionalCert to true for the sake of logging and auditing.
            AditionalCert = true;
        }

        /// <summary>
        /// Constructor that returns an instance of the DBAccessRequestModel class by cloning an existing request.
        /// </summary>
        /// <param name="oldRequest">The existing certificate request to clone.</param>
        public DBAccessRequestModel(DBAccessRequestModel oldRequest)
        {
            // This is a field-by-field copy that also keeps RequestId and RequestDate, so the
            // clone refers to the same request. Any new property must be added here too, or it
            // will be lost on cloning.
            RequestId = oldRequest.RequestId;
            TenantId = oldRequest.TenantId;
            RequestDate = oldRequest.RequestDate;
            RequestorFriendlyName = oldRequest.RequestorFriendlyName;
            RequestorOId = oldRequest.RequestorOId;
            LinuxPrincipal = oldRequest.LinuxPrincipal;
            Sudo = oldRequest.Sudo;
            EndpointsRequested = oldRequest.EndpointsRequested;
            EndpointsGrantedAccess = oldRequest.EndpointsGrantedAccess;
            GrandparentPolicyID = oldRequest.GrandparentPolicyID;
            ParentPolicyID = oldRequest.ParentPolicyID;
            PolicyName = oldRequest.PolicyName;
            PolicyType = oldRequest.PolicyType;
            HoursRequested = oldRequest.HoursRequested;
            AditionalCert = oldRequest.AditionalCert;
            ExpiryTime = oldRequest.ExpiryTime;
            Approver = oldRequest.Approver;
            Certificate = oldRequest.Certificate;
            UserPublicKey = oldRequest.UserPublicKey;
            CertificateSerialNumber = oldRequest.CertificateSerialNumber;
            DateApproved = oldRequest.DateApproved;
            Approved = oldRequest.Approved;
        }

        /// <summary>
        /// Checks if the specified DBAccessRequestModel model is equal to the subject model, tenantId, linuxPrincipal, endpointsRequested, parentPolicyID, grandparentPolicyID - excluding sudo and hours requested
        /// </summary>
        /// <param name="other">Model to compare the subject model with</param>
        /// <returns>Boolean success on a match on all the above properties</returns>
        public bool Equals(DBAccessRequestModel other)
        {
            // A null argument counts as not equal instead of throwing.
            if (other == null)
            {
                return false;
            }

            // Sudo, the requested hours and the approval state are left out on purpose, so two
            // requests for the same target, principal, tenant and policy chain match even when
            // their sudo or duration differ.
            return EndpointsRequested == other.EndpointsRequested &&
                   LinuxPrincipal == other.LinuxPrincipal &&
                   ParentPolicyID == other.ParentPolicyID &&
                   TenantId == other.TenantId &&
                   GrandparentPolicyID == other.GrandparentPolicyID;
        }

        public override bool Equals(object? obj) => Equals(obj as DBAccessRequestModel);

        /// <summary>
        /// Hashes the same five fields as Equals, so the two must change together.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(EndpointsRequested, LinuxPrincipal, ParentPolicyID, TenantId, GrandparentPolicyID);
    }
}
