/*
 * Turns GitHub certificate audit records into CSV text. BuildCsv wraps each AuditGitHubAccessModel
 * in a row object, asks that row for its fields in column order, and passes the headers and all
 * rows to CsvExportService.BuildCsv. The values are captured once at construction into get-only
 * properties, so later changes to the source model do not reach a row that is already built.
 */
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// One GitHub SSH certificate audit row, shaped for an audit CSV export.
    /// </summary>
    public class AuditGitHubAccessExportRow
    {
        public AuditGitHubAccessExportRow(AuditGitHubAccessModel request)
        {
            ArgumentNullException.ThrowIfNull(request);
            TenantId = request.TenantId;
            RequestDate = request.RequestDate;
            RequestorFriendlyName = request.RequestorFriendlyName;
            RequestorOId = request.RequestorOId;
            Certificate = request.Certificate;
            UserPublicKey = request.UserPublicKey;
            CertificateSerialNumber = request.CertificateSerialNumber;
        }

        public string TenantId { get; }
        public DateTime RequestDate { get; }
        public string RequestorFriendlyName { get; }
        public string RequestorOId { get; }
        public string Certificate { get; }
        public string UserPublicKey { get; }
        public ulong CertificateSerialNumber { get; }

        /// <summary>
        /// The field order must match ColumnHeaders one for one. Dates use the round-trip "O"
        /// format and the serial number uses the invariant culture, so the output does not change
        /// with the machine's locale.
        /// </summary>
        public IEnumerable<string> ToFields()
        {
            return [
                TenantId,
                RequestDate.ToString("O", System.Globalization.CultureInfo.InvariantCulture),
                RequestorFriendlyName,
                RequestorOId,
                Certificate,
                UserPublicKey,
                CertificateSerialNumber.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ];
        }

        /// <summary>
        /// A null sequence throws ArgumentNullException, and so does a null element, through the
        /// row constructor's own check.
        /// </summary>
        public static string BuildCsv(IEnumerable<AuditGitHubAccessModel> requests)
        {
            ArgumentNullException.ThrowIfNull(requests);
            List<IEnumerable<string>> rows = [];
            foreach (var request in requests)
            {
                rows.Add(new AuditGitHubAccessExportRow(request).ToFields());
            }
            return CsvExportService.BuildCsv(ColumnHeaders, rows);
        }

        public static IReadOnlyList<string> ColumnHeaders { get; } = [
            "TenantId",
            "RequestDate",
            "RequestorFriendlyName",
            "RequestorOId",
            "Certificate",
            "UserPublicKey",
            "CertificateSerialNumber",
            ];
    }
}
