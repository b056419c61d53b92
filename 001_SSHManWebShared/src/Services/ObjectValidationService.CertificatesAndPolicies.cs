using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services
{
    public static partial class ObjectValidationService
    {
        /// <summary>
        /// A language tag: a 2 or 3 letter language, then subtags of 1 to 8 letters or digits,
        /// such as en, en-US or zh-Hant-TW.
        /// </summary>
        [GeneratedRegex(@"^[A-Za-z]{2,3}(-[A-Za-z0-9]{1,8})*\z")]
        private static partial Regex SupportChatLocaleRegex();

        /// <summary>
        /// Any leading http:// or https:// is replaced with https://, and a URL with no scheme gets
        /// it, so "localhost:5001/x" becomes "https://localhost:5001/x". Surrounding spaces are
        /// removed.
        /// </summary>
        public static string CleanHttpsUrl(string url)
        {
            return "https://" + LeadingHttpSchemeRegex().Replace((url ?? string.Empty).Trim(), string.Empty);
        }

        /// <summary>
        /// Accepts one base64 encoded certificate or certificate signing request, with or without
        /// its PEM armor lines; the content must parse as one or the other.
        /// </summary>
        public static APIResultModel ValidateCertificate(string certificatePem)
        {
            if (string.IsNullOrWhiteSpace(certificatePem))
            {
                return new APIResultModel(false, "Error [E3890]: The certificate is empty");
            }
            string base64 = CertificateNewLine().Replace(CertificateHeader().Replace(certificatePem, string.Empty), string.Empty);
            byte[] der = new byte[base64.Length];
            if (!Convert.TryFromBase64String(base64, der, out int length))
            {
                return new APIResultModel(false, "Error [E3891]: The certificate is not base64 encoded");
            }
            der = der[..length];
            try
            {
                using X509Certificate2 certificate = X509CertificateLoader.LoadCertificate(der);
                return new APIResultModel(true, "Success");
            }
            catch (CryptographicException)
            {
            }
            try
            {
                CertificateRequest.LoadSigningRequest(der, HashAlgorithmName.SHA256, CertificateRequestLoadOptions.SkipSignatureValidation);
                return new APIResultModel(true, "Success");
            }
            catch (CryptographicException)
            {
                return new APIResultModel(false, "Error [E3892]: The content is neither a certificate nor a certificate signing request");
            }
        }

        public static APIResultModel ValidateCertificateAuthority(AllowedCertificateAuthoritiesModel certificateAuthority)
        {
            if (certificateAuthority == null)
            {
                return new APIResultModel(false, "Error [E3893]: Certificate authority is null");
            }
            return ValidateCertificate(certificateAuthority.CertificatePEM);
        }

        /// <summary>
        /// RadSec CAs must hold a certificate whose thumbprint is the one stored, and thumbprints
        /// must be SHA-1 thumbprints; none may be listed twice. A CA that every customer shares
        /// identifies no customer, so it is refused unless allowSharedCertificateAuthorities.
        /// </summary>
        public static APIResultModel ValidateRadsecValues(NetworkProfile networkProfile, bool allowSharedCertificateAuthorities)
        {
            HashSet<string> thumbprints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (RadSecCertificateAuthority certificateAuthority in networkProfile.RadSecCertificateAuthorities)
            {
                if (certificateAuthority == null || !ValidateCertificate(certificateAuthority.CertificatePem).Success)
                {
                    return new APIResultModel(false, "Error [E3880]: Invalid RadSec certificate authority");
                }
                string certificateThumbprint;
                try
                {
                    using X509Certificate2 certificate = X509Certificate2.CreateFromPem(certificateAuthority.CertificatePem);
                    certificateThumbprint = certificate.Thumbprint;
                }
                catch (CryptographicException)
                {
                    // A certificate signing request, or a certificate's bare base64 with no PEM armor, holds no PEM certificate.
                    return new APIResultModel(false, "Error [E3880]: Invalid RadSec certificate authority");
                }
                if (!string.Equals(certificateThumbprint, certificateAuthority.Thumbprint, StringComparison.OrdinalIgnoreCase))
                {
                    return new APIResultModel(false, "Error [E3881]: The RadSec certificate authority's thumbprint does not match its certificate");
                }
            }
            IEnumerable<string> allThumbprints = networkProfile.RadSecCertificateAuthorities.Select(ca => ca.Thumbprint)
                .Concat(networkProfile.RadSecCertificateThumbprints.Select(thumbprint => thumbprint?.Thumbprint));
            foreach (string thumbprint in allThumbprints)
            {
                if (!FormatCheckerService.IsSha1Thumbprint(thumbprint))
                {
                    return new APIResultModel(false, "Error [E3882]: Invalid RadSec certificate thumbprint");
                }
                if (!thumbprints.Add(thumbprint))
                {
                    return new APIResultModel(false, "Error [E3883]: RadSec certificate " + thumbprint + " is listed more than once");
                }
                if (!allowSharedCertificateAuthorities && SharedRadSecCertificateAuthorityService.IsShared(thumbprint))
                {
                    return new APIResultModel(false, "Error [E3884]: A certificate authority that every customer shares cannot be trusted for RadSec");
                }
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// Each access policy needs a name and a rule priority of its own; its required EKUs are
        /// comma-separated OIDs, its groups GUIDs, and a Cisco-AVPair attribute must be an AV pair.
        /// A profile name is added to the messages when given.
        /// </summary>
        public static APIResultModel ValidateAccessPolicies(List<RADIUSAccessPolicyModel> accessPolicies, string profileName)
        {
            string where = string.IsNullOrWhiteSpace(profileName) ? string.Empty : " in network profile " + profileName;
            HashSet<int> rulePriorities = new HashSet<int>();
            foreach (RADIUSAccessPolicyModel accessPolicy in accessPolicies)
            {
                if (accessPolicy == null || string.IsNullOrWhiteSpace(accessPolicy.PolicyName))
                {
                    return new APIResultModel(false, "Error [E3870]: Every access policy needs a name" + where);
                }
                if (!rulePriorities.Add(accessPolicy.RulePriority))
                {
                    return new APIResultModel(false, "Error [E3871]: Access policy " + accessPolicy.PolicyName + " has the same rule priority as another" + where);
                }
                string[] ekus = accessPolicy.RequiredEKUs.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                if (ekus.Any(eku => !OidRegex().IsMatch(eku)))
                {
                    return new APIResultModel(false, "Error [E3872]: Access policy " + accessPolicy.PolicyName + " has an invalid EKU" + where);
                }
                if (accessPolicy.GroupIDs.Any(groupID => !FormatCheckerService.IsGuid(groupID)))
                {
                    return new APIResultModel(false, "Error [E3873]: Access policy " + accessPolicy.PolicyName + " has an invalid group" + where);
                }
                foreach (OtherRadiusAttribute attribute in accessPolicy.OtherAttributes ?? [])
                {
                    if (string.IsNullOrWhiteSpace(attribute.Name) ||
                        (attribute.Name.Equals("Cisco-AVPair", StringComparison.OrdinalIgnoreCase) && !CiscoAVPairRegex().IsMatch(attribute.Value ?? string.Empty)))
                    {
                        return new APIResultModel(false, "Error [E3874]: Access policy " + accessPolicy.PolicyName + " has an invalid RADIUS attribute" + where);
                    }
                }
            }
            return new APIResultModel(true, "Success");
        }

        /// <summary>
        /// One IPv4 address in dotted-quad form, or one IPv6 address; no ranges.
        /// </summary>
        public static bool IsIPAddress(string ipAddress)
        {
            if (!IPAddress.TryParse(ipAddress, out IPAddress? address))
            {
                return false;
            }
            return address.AddressFamily == AddressFamily.InterNetworkV6 || ipAddress.Count(c => c == '.') == 3;
        }

        /// <summary>
        /// A partner acts on the subscription they selected: the payload must name that same
        /// subscription.
        /// </summary>
        public static APIResultModel ValidateMSPSubscriptionPayload(string payloadSubscriptionID, string selectedSubscriptionID)
        {
            if (!FormatCheckerService.IsGuid(selectedSubscriptionID))
            {
                return new APIResultModel(false, "Error [E3831]: Select a customer subscription first");
            }
            if (!string.Equals(payloadSubscriptionID?.Trim(), selectedSubscriptionID.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return new APIResultModel(false, "Error [E3832]: The request is for another subscription than the one selected");
            }
            return new APIResultModel(true, "Success");
        }
    }
}
