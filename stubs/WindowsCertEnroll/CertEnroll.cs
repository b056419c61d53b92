// Stand-in for CERTENROLLLib, Windows' certificate enrollment COM library, which does not exist
// off Windows. Only the members AgentCertificateRequester calls; the enum values are certenroll's.
// Keys are real RSA keys, requests real PKCS#10, and InstallResponse really installs into the
// current user's My store.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CERTENROLLLib
{
    public enum X509KeySpec { XCN_AT_KEYEXCHANGE = 1 }

    public enum X509PrivateKeyExportFlags { XCN_NCRYPT_ALLOW_EXPORT_NONE = 0 }

    public enum X509CertificateEnrollmentContext { ContextUser = 1 }

    public enum X500NameFlags { XCN_CERT_NAME_STR_NONE = 0 }

    public enum EncodingType { XCN_CRYPT_STRING_BASE64 = 1, XCN_CRYPT_STRING_BASE64_ANY = 6 }

    public enum InstallResponseRestrictionFlags { AllowUntrustedRoot = 4 }

    public class CX509PrivateKey
    {
        // Keys made in this process, so that InstallResponse can join a certificate to its key.
        internal static readonly List<RSA> CreatedKeys = new List<RSA>();

        public string ProviderName { get; set; }
        public bool MachineContext { get; set; }
        public int Length { get; set; }
        public X509KeySpec KeySpec { get; set; }
        public X509PrivateKeyExportFlags ExportPolicy { get; set; }
        internal RSA Key { get; private set; }

        public void Create()
        {
            Key = RSA.Create(Length);
            CreatedKeys.Add(Key);
        }
    }

    public class CX500DistinguishedName
    {
        internal X500DistinguishedName Name { get; private set; }

        public void Encode(string strName, X500NameFlags nameFlags)
        {
            Name = new X500DistinguishedName(strName);
        }
    }

    public class CObjectId
    {
        internal string Value { get; private set; }

        public void InitializeFromValue(string strValue)
        {
            Value = strValue;
        }
    }

    public class CX509Extension
    {
        public bool Critical { get; set; }
        internal X509Extension Extension { get; private set; }

        public void Initialize(CObjectId pObjectId, EncodingType encoding, string strEncodedData)
        {
            Extension = new X509Extension(pObjectId.Value, Convert.FromBase64String(strEncodedData), Critical);
        }
    }

    public class CX509Extensions : List<CX509Extension>
    {
    }

    public class CX509CertificateRequestPkcs10
    {
        /// <summary>The certificate template name extension, a BMPString of the template's name.</summary>
        internal const string TemplateNameOid = "1.3.6.1.4.1.311.20.2";

        private CX509PrivateKey _privateKey;
        private string _template;

        public CX500DistinguishedName Subject { get; set; }
        public CX509Extensions X509Extensions { get; } = new CX509Extensions();
        internal byte[] Der { get; private set; }

        public void InitializeFromPrivateKey(X509CertificateEnrollmentContext context, CX509PrivateKey pPrivateKey, string strTemplateName)
        {
            _privateKey = pPrivateKey;
            _template = strTemplateName;
        }

        public void Encode()
        {
            var request = new CertificateRequest(Subject.Name, _privateKey.Key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            if (!string.IsNullOrEmpty(_template))
            {
                var writer = new System.Formats.Asn1.AsnWriter(System.Formats.Asn1.AsnEncodingRules.DER);
                writer.WriteCharacterString(System.Formats.Asn1.UniversalTagNumber.BMPString, _template);
                request.CertificateExtensions.Add(new X509Extension(TemplateNameOid, writer.Encode(), false));
            }
            foreach (CX509Extension extension in X509Extensions)
            {
                request.CertificateExtensions.Add(extension.Extension);
            }
            Der = request.CreateSigningRequest();
        }
    }

    public class CX509Enrollment
    {
        private CX509CertificateRequestPkcs10 _request;

        public void InitializeFromRequest(CX509CertificateRequestPkcs10 pRequest)
        {
            _request = pRequest;
        }

        public string CreateRequest(EncodingType encoding)
        {
            return Convert.ToBase64String(_request.Der, Base64FormattingOptions.InsertLineBreaks);
        }

        public void Initialize(X509CertificateEnrollmentContext context)
        {
        }

        public void InstallResponse(InstallResponseRestrictionFlags restrictions, string strResponse, EncodingType encoding, string strPassword)
        {
            string base64 = strResponse.Contains("-----")
                ? strResponse.Split("-----")[2]
                : strResponse;
            using var issued = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(base64));
            byte[] publicKey = issued.PublicKey.ExportSubjectPublicKeyInfo();
            RSA key = CX509PrivateKey.CreatedKeys.FirstOrDefault(k => k.ExportSubjectPublicKeyInfo().SequenceEqual(publicKey))
                ?? throw new CryptographicException("No private key of this user matches the certificate.");

            using X509Certificate2 withKey = issued.CopyWithPrivateKey(key);
            using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(withKey);
        }
    }
}
