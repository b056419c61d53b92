/*
 * Stores a RADIUS policy's settings: its identity, server certificate PEMs, certificate-issuance
 * settings, enabled protocols and protocol flags. Three constructors fill it from different
 * sources. One builds it from a RadiusPolicy and derives the protocol set from its access
 * policies. One seeds a minimal row from a network profile. One copies an existing row under
 * another subscription ID.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBRadiusPolicyModel
    {

        [Required]
        [JsonPropertyName("policyId")]
        public string PolicyID { get; set; } = Guid.NewGuid().ToString();

        [Required]
        [StringLength(128)]
        [JsonPropertyName("subscriptionId")]
        public string SubscriptionID { get; set; } = string.Empty;

        [Required]
        [StringLength(128)]
        [JsonPropertyName("tenantId")]
        public string TenantID { get; set; } = string.Empty;

        [Required]
        [StringLength(128)]
        [JsonPropertyName("policyName")]
        public string PolicyName { get; set; } = string.Empty;

        [JsonPropertyName("serverCertificatePem")]
        public string ServerCertificatePEM { get; set; }

        [JsonPropertyName("intermediateCertificatePem")]
        public string IntermidiateCertificatePEM { get; set; }

        [JsonPropertyName("rootCertificatePem")]
        public string RootCACertificatePEM { get; set; }

        [JsonPropertyName("serverCertificateLocation")]
        public string ServerCertificateKeyLocation { get; set; }

        /// <summary>
        /// Defaults to empty, but the RadiusPolicy constructor sets it to null when that policy has
        /// no ServerCertificate.
        /// </summary>
        [JsonPropertyName("pendingCsr")]
        public string PendingCSR { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to true, but the RadiusPolicy constructor sets it to false when there is no
        /// ServerCertificate.
        /// </summary>
        [JsonPropertyName("ezcaEnabled")]
        public bool EZCAEnabled { get; set; } = true;

        [JsonPropertyName("ezcaInstance")]
        public string EZCAInstanceForCertificate { get; set; } = string.Empty;

        [JsonPropertyName("ezcaAuthorityId")]
        public string? EZCACAID { get; set; }

        [JsonPropertyName("ezcaTemplateId")]
        public string? EZCATemplateID { get; set; }

        [JsonPropertyName("certificateExpirationDate")]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// The value is built from bits combined with |=, so one field can hold several protocols
        /// at once.
        /// </summary>
        [JsonPropertyName("enabledRadiusProtocols")]
        public RADIUSAlgorithmEnum EnabledRADIUSProtocols { get; set; } = RADIUSAlgorithmEnum.EAPTLS;

        [JsonPropertyName("emailed")]
        public string Emailed { get; set; } = string.Empty;

        [JsonPropertyName("radsecCheckHostname")]
        public bool RadSecClientCertificateCheckHostname { get; set; }

        [JsonPropertyName("radiusForceSendMessageAuthenticator")]
        public bool RadiusUdpForceSendMessageAuthenticatorAlways { get; set; }

        [JsonPropertyName("radiusEnforceReceiveMessageAuthenticator")]
        public bool RadiusUdpEnforceReceivedMessageAuthenticator { get; set; }

        [JsonPropertyName("eapSendFullCertificateChain")]
        public bool EapSendFullCertificateChain { get; set; }
        public DBRadiusPolicyModel()
        {

        }


        /// <summary>
        /// ServerCertificateKeyLocation and Emailed are not set here, so they keep null and empty
        /// respectively. Every certificate field becomes null when ServerCertificate is null.
        /// </summary>
        public DBRadiusPolicyModel(RadiusPolicy radiusPolicy, string tenantID)
        {
            this.PolicyID = radiusPolicy.PolicyID;
            this.SubscriptionID = radiusPolicy.SubscriptionID;
            this.TenantID = tenantID;
            this.PolicyName = radiusPolicy.PolicyName;
            this.ServerCertificatePEM = radiusPolicy.ServerCertificate?.CertificatePEM;
            this.IntermidiateCertificatePEM = radiusPolicy.ServerCertificate?.IntermediateCertificatePEM;
            this.RootCACertificatePEM = radiusPolicy.ServerCertificate?.RootCACertificatePEM;
            this.PendingCSR = radiusPolicy.ServerCertificate?.PendingCSR;
            this.EZCAEnabled = radiusPolicy.ServerCertificate?.EZCAEnabled ?? false;
            this.EZCAInstanceForCertificate = radiusPolicy.ServerCertificate?.EZCAInstanceForCertificate;
            this.EZCACAID = radiusPolicy.ServerCertificate?.EZCACAID;
            this.EZCATemplateID = radiusPolicy.ServerCertificate?.EZCATemplateID;
            this.ExpirationDate = radiusPolicy.ServerCertificate?.ExpirationDate;

            // EAPTLS is always the base value; the checks below only add bits to it and never
            // remove any.
            this.EnabledRADIUSProtocols = RADIUSAlgorithmEnum.EAPTLS;

            // Ensures PAP and EAPTTLS are set
            if (radiusPolicy.AccessPolicies.Any(i => i.EAPTTLS))
            {
                this.EnabledRADIUSProtocols |= RADIUSAlgorithmEnum.EAPTTLS;
            }
            if (radiusPolicy.AccessPolicies.Any(i => i.PAP))
            {
                this.EnabledRADIUSProtocols |= RADIUSAlgorithmEnum.PAP;
            }

            this.RadSecClientCertificateCheckHostname = radiusPolicy.RadSecClientCertificateCheckHostname;
            this.RadiusUdpForceSendMessageAuthenticatorAlways = radiusPolicy.RadiusUdpForceSendMessageAuthenticatorAlways;
            this.RadiusUdpEnforceReceivedMessageAuthenticator = radiusPolicy.RadiusUdpEnforceReceivedMessageAuthenticator;
            this.EapSendFullCertificateChain = radiusPolicy.EapSendFullCertificateChain;
        }

        /// <summary>
        /// Copies only the identity fields and the name. Everything else keeps its default,
        /// including EZCAEnabled true and protocols EAPTLS.
        /// </summary>
        public DBRadiusPolicyModel(DBShieldNetworkProfile networkProfile)
        {
            this.PolicyID = networkProfile.PolicyID;
            this.SubscriptionID = networkProfile.SubscriptionID;
            this.TenantID = networkProfile.TenantID;
            this.PolicyName = networkProfile.PolicyName;
            // Differs from the default of false, so a row made from a network profile sends the
            // full chain.
            this.EapSendFullCertificateChain = true;
        }

        /// <summary>
        /// Copies every stored field, PolicyID included, so the new row shares the source's
        /// PolicyID and changes only the subscription ID.
        /// </summary>
        public DBRadiusPolicyModel(DBRadiusPolicyModel radiusPolicy, string subscriptionID)
        {
            this.PolicyID = radiusPolicy.PolicyID;
            this.SubscriptionID = subscriptionID;
            this.TenantID = radiusPolicy.TenantID;
            this.PolicyName = radiusPolicy.PolicyName;
            this.ServerCertificatePEM = radiusPolicy.ServerCertificatePEM;
            this.IntermidiateCertificatePEM = radiusPolicy.IntermidiateCertificatePEM;
            this.RootCACertificatePEM = radiusPolicy.RootCACertificatePEM;
            this.ServerCertificateKeyLocation = radiusPolicy.ServerCertificateKeyLocation;
            this.PendingCSR = radiusPolicy.PendingCSR;
            this.EZCAEnabled = radiusPolicy.EZCAEnabled;
            this.EZCAInstanceForCertificate = radiusPolicy.EZCAInstanceForCertificate;
            this.EZCACAID = radiusPolicy.EZCACAID;
            this.EZCATemplateID = radiusPolicy.EZCATemplateID;
            this.ExpirationDate = radiusPolicy.ExpirationDate;
            this.EnabledRADIUSProtocols = radiusPolicy.EnabledRADIUSProtocols;
            this.Emailed = radiusPolicy.Emailed;
            this.RadSecClientCertificateCheckHostname = radiusPolicy.RadSecClientCertificateCheckHostname;
            this.RadiusUdpForceSendMessageAuthenticatorAlways = radiusPolicy.RadiusUdpForceSendMessageAuthenticatorAlways;
            this.RadiusUdpEnforceReceivedMessageAuthenticator = radiusPolicy.RadiusUdpEnforceReceivedMessageAuthenticator;
            this.EapSendFullCertificateChain = radiusPolicy.EapSendFullCertificateChain;
        }
    }
}
