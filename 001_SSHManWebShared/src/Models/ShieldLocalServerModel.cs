/*
 * Describes a local server's configuration and status as JSON, and extends it with CA details in
 * ShieldLocalServerRegistrationModel. The copy constructor copies every field of a base model. The
 * registration constructor chains to it and then adds EZCA values taken from a
 * DBShieldNetworkSubParent. Initializers fill in the numeric settings when the JSON leaves them
 * out.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldLocalServerModel
    {
        [JsonPropertyName("TenantID")]
        public string TenantID { get; set; } = string.Empty;
        [JsonPropertyName("SubscriptionID")]
        public string SubscriptionID { get; set; } = string.Empty;
        [JsonPropertyName("LocalServerID")]
        public string LocalServerID { get; set; } = string.Empty;
        [JsonPropertyName("FriendlyName")]
        public string FriendlyName { get; set; } = string.Empty;
        [JsonPropertyName("EntraIDApplication")]
        public string EntraIDApplication { get; set; } = string.Empty;
        [JsonPropertyName("ApplicationInsightsConnectionString")]
        public string ApplicationInsightsConnectionString { get; set; } = string.Empty;
        /// <summary>
        /// The defaults of 30 days here and 60 and 30 minutes below apply when a property is absent
        /// from the JSON, or when the three-argument constructor builds the instance.
        /// </summary>
        [JsonPropertyName("CertificateExpirationInDays")]
        public int CertificateExpirationInDays { get; set; } = 30;
        [JsonPropertyName("DatabaseCacheDurationInMinutes")]
        public int DatabaseCacheDurationInMinutes { get; set; } = 60;
        [JsonPropertyName("AuthenticationCacheDurationInMinutes")]
        public int AuthenticationCacheDurationInMinutes { get; set; } = 30;
        [JsonPropertyName("RadiusLocationURL")]
        public string RadiusLocationURL { get; set; } = string.Empty;
        /// <summary>
        /// Null means no value is recorded; the nullable type keeps that case distinct from a real
        /// timestamp.
        /// </summary>
        [JsonPropertyName("LastCallHome")]
        public DateTimeOffset? LastCallHome { get; set; } = null;
        [JsonPropertyName("ProviderEndpointURL")]
        public string ProviderEndpointURL { get; set; } = string.Empty;
        [JsonPropertyName("LastCallHomeVersion")]
        public string LastCallHomeVersion { get; set; } = string.Empty;
        [JsonPropertyName("Unresponsive")]
        public bool Unresponsive { get; set; } = false;
        [JsonConstructor]
        public ShieldLocalServerModel() { }
        /// <summary>
        /// Sets only the three identifiers; every other field keeps its initializer default, for
        /// example CertificateExpirationInDays stays 30.
        /// </summary>
        public ShieldLocalServerModel(string tenantID, string subscriptionID, string localServerID)
        {
            TenantID = tenantID;
            SubscriptionID = subscriptionID;
            LocalServerID = localServerID;
        }
        /// <summary>
        /// Copies all fourteen properties one by one. A null source throws NullReferenceException
        /// on the first access. A property added to the class must also be copied here, or
        /// ShieldLocalServerRegistrationModel, which is built through this constructor, loses its
        /// value.
        /// </summary>
        public ShieldLocalServerModel(ShieldLocalServerModel source)
        {
            TenantID = source.TenantID;
            SubscriptionID = source.SubscriptionID;
            LocalServerID = source.LocalServerID;
            FriendlyName = source.FriendlyName;
            EntraIDApplication = source.EntraIDApplication;
            ApplicationInsightsConnectionString = source.ApplicationInsightsConnectionString;
            CertificateExpirationInDays = source.CertificateExpirationInDays;
            DatabaseCacheDurationInMinutes = source.DatabaseCacheDurationInMinutes;
            AuthenticationCacheDurationInMinutes = source.AuthenticationCacheDurationInMinutes;
            RadiusLocationURL = source.RadiusLocationURL;
            ProviderEndpointURL = source.ProviderEndpointURL;
            LastCallHome = source.LastCallHome;
            LastCallHomeVersion = source.LastCallHomeVersion;
            Unresponsive = source.Unresponsive;
        }
    }
    /// <summary>
    /// Adds the CA settings used at registration. When serialized as this type, the base fields and
    /// the six EZCA properties appear together in one JSON object.
    /// </summary>
    public class ShieldLocalServerRegistrationModel : ShieldLocalServerModel
    {
        [JsonPropertyName("EZCAUrl")]
        public string EZCAUrl { get; set; } = string.Empty;
        [JsonPropertyName("EZCAAuthorityID")]
        public string EZCAAuthorityID { get; set; } = string.Empty;
        [JsonPropertyName("EZCATemplateID")]
        public string EZCATemplateID { get; set; } = string.Empty;
        [JsonPropertyName("EZCAParentAuthorityID")]
        public string EZCAParentAuthorityID { get; set; } = string.Empty;
        [JsonPropertyName("EZCAAuthorityPEM")]
        public string EZCAAuthorityPEM { get; set; } = string.Empty;
        [JsonPropertyName("EZCAParentAuthoritiesPEM")]
        public string EZCAParentAuthoritiesPEM { get; set; } = string.Empty;
        [JsonConstructor]
        public ShieldLocalServerRegistrationModel() { }
        /// <summary>
        /// Starts with a full copy of localServer through the base copy constructor, then maps the
        /// CA fields of the network parent. Note the renames: IssuingCAID becomes EZCAAuthorityID,
        /// and ParentPEMCertificate becomes EZCAParentAuthoritiesPEM.
        /// </summary>
        public ShieldLocalServerRegistrationModel(ShieldLocalServerModel localServer, DBShieldNetworkSubParent networkParent) : base(localServer)
        {
            // TrimEnd('/') strips every trailing slash, so "host/ca//" becomes "host/ca". A null
            // EZCAUrl would throw NullReferenceException here.
            EZCAUrl = networkParent.EZCAUrl.TrimEnd('/');
            EZCAAuthorityID = networkParent.IssuingCAID;
            EZCATemplateID = networkParent.IssuingCATemplate;
            EZCAAuthorityPEM = networkParent.IssuingPEMCertificate;
            EZCAParentAuthorityID = networkParent.ParentCAID;
            EZCAParentAuthoritiesPEM = networkParent.ParentPEMCertificate;
        }
    }
}
