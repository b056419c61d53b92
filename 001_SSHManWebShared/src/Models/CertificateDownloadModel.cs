/*
 * Describes a PEM certificate offered for download, with its size rounded up to whole kilobytes.
 * The short constructor leaves Thumbprint empty and Expiration null.
 */
using System;
using System.Text;

namespace SSHManWeb.Shared.Models {
    public class CertificateDownloadModel {
        public string Thumbprint { get; set; } = string.Empty;
        public CertificateDownloadModel(string label, string fileName, string pemCertificate) {
            this.Label = label;
            this.FileName = fileName;
            this.PemCertificate = pemCertificate;
            // Counts UTF-8 bytes and rounds up, so 1500 bytes gives 1500/1024.0 ≈ 1.46, then 2,
            // and an empty string gives 0. A null PEM string throws ArgumentNullException.
            this.SizeInKB = (int)Math.Ceiling(Encoding.UTF8.GetByteCount(pemCertificate) / 1024.0);
        }
        public CertificateDownloadModel(string label, string fileName, string pemCertificate, string thumbprint, DateTimeOffset expiration) : this(label, fileName, pemCertificate) {
            // Runs after the chained constructor; null, empty or whitespace thumbprints throw.
            ArgumentException.ThrowIfNullOrWhiteSpace(thumbprint);
            this.Thumbprint = thumbprint;
            this.Expiration = expiration;
        }
        public string Label { get; set; }
        public string FileName { get; set; }
        public string PemCertificate { get; set; }
        public int SizeInKB { get; set; }
        public DateTimeOffset? Expiration { get; set; }
    }
}
