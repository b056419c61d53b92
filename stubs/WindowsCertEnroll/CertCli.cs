// Stand-in for CERTCLILib, Windows' certification authority client COM library, and for the
// Windows certification authority it submits to. Only the members AgentCertificateRequester
// calls. The CA is this stand-in's own: its key is made once per CA name and kept in the current
// user's "StandInCA" certificate store, and it issues real certificates signed with that key.
using System.Formats.Asn1;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CERTCLILib
{
    public class CCertRequest
    {
        private const int CR_DISP_DENIED = 2;
        private const int CR_DISP_ISSUED = 3;
        private const string TemplateNameOid = "1.3.6.1.4.1.311.20.2";

        private byte[] _issued;

        /// <summary>
        /// strConfig is "host\CA name", as for a Windows CA. A request that names no certificate
        /// template is denied.
        /// </summary>
        public int Submit(int flags, string strRequest, string strAttributes, string strConfig)
        {
            string[] config = (strConfig ?? "").Split('\\');
            if (config.Length != 2 || string.IsNullOrWhiteSpace(config[0]) || string.IsNullOrWhiteSpace(config[1]))
            {
                throw new COMException("CCertRequest::Submit: The RPC server is unavailable. " + strConfig, unchecked((int)0x800706BA));
            }

            CertificateRequest request = CertificateRequest.LoadSigningRequest(
                Convert.FromBase64String(strRequest),
                HashAlgorithmName.SHA256,
                CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions,
                RSASignaturePadding.Pkcs1);

            X509Extension template = request.CertificateExtensions.FirstOrDefault(e => e.Oid?.Value == TemplateNameOid);
            if (template == null ||
                string.IsNullOrWhiteSpace(new AsnReader(template.RawData, AsnEncodingRules.DER).ReadCharacterString(UniversalTagNumber.BMPString)))
            {
                return CR_DISP_DENIED;
            }

            using X509Certificate2 ca = GetCertificateAuthority(config[1]);
            DateTimeOffset now = DateTimeOffset.UtcNow;
            using X509Certificate2 issued = request.Create(ca, now.AddMinutes(-5), now.AddYears(1), RandomNumberGenerator.GetBytes(16));
            _issued = issued.RawData;
            return CR_DISP_ISSUED;
        }

        public string GetCertificate(int flags)
        {
            return Convert.ToBase64String(_issued);
        }

        private static X509Certificate2 GetCertificateAuthority(string caName)
        {
            var subject = new X500DistinguishedName("CN=" + caName);
            using var store = new X509Store("StandInCA", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2 existing = store.Certificates.FirstOrDefault(c => c.SubjectName.RawData.SequenceEqual(subject.RawData) && c.HasPrivateKey);
            if (existing != null)
            {
                return existing;
            }

            using RSA key = RSA.Create(2048);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            X509Certificate2 created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow.AddYears(10));
            store.Add(created);
            return created;
        }
    }
}
