namespace SSHManWeb.Shared.Services;

using System.Diagnostics.CodeAnalysis;
using System.Formats.Asn1;
using System.Text.RegularExpressions;

public static class CertificateStringService
{
    private const string CommonNamePrefix = "CN=";
    private const string PemCertificateLabel = "CERTIFICATE";
    private const string PemCertificateBegin = "-----BEGIN CERTIFICATE-----";
    private const string PemCertificateEnd = "-----END CERTIFICATE-----";
    /// <summary>
    /// The body group excludes '-', so a block ends at the first END marker after its BEGIN; the
    /// END label is not required to match the BEGIN label.
    /// </summary>
    private const string AnyLabelPemBlockPattern = @"-----BEGIN (?<label>[^-\r\n]+)-----(?<body>[^-]*)-----END [^-\r\n]+-----";

    /// <summary>
    /// Wraps a raw certificate request with ASN.1 Base64 encoding and headers
    /// </summary>
    /// <param name="certificateRequest">Raw CSR bytes</param>
    /// <returns>ASN.1-encoded, Base64-encoded certificate signing request enclosed in headers</returns>
    public static string WrapCertificateRequest(byte[] certificateRequest)
    {
        ArgumentNullException.ThrowIfNull(certificateRequest);

        var sb = new System.Text.StringBuilder();
        sb.AppendLine("-----BEGIN CERTIFICATE REQUEST-----");
        // InsertLineBreaks wraps the Base64 at 76 characters a line, and AppendLine adds the break
        // before the END marker.
        sb.AppendLine(Convert.ToBase64String(certificateRequest, Base64FormattingOptions.InsertLineBreaks));
        sb.AppendLine("-----END CERTIFICATE REQUEST-----");

        return sb.ToString();
    }

    /// <summary>
    /// Wraps a raw X.509 certificate with ASN.1 Base64 encoding and PEM headers.
    /// </summary>
    /// <param name="certificate">Raw certificate bytes.</param>
    /// <returns>ASN.1-encoded, Base64-encoded certificate enclosed in headers.</returns>
    public static string WrapCertificate(byte[] certificate)
    {
        ArgumentNullException.ThrowIfNull(certificate);

        var sb = new System.Text.StringBuilder();
        sb.AppendLine(PemCertificateBegin);
        sb.AppendLine(Convert.ToBase64String(certificate, Base64FormattingOptions.InsertLineBreaks));
        sb.AppendLine(PemCertificateEnd);

        return sb.ToString();
    }

    /// <summary>
    /// Extracts the Base64 body from a PEM certificate — the inverse of
    /// <see cref="WrapCertificate(byte[])"/> — so the result decodes back to the raw certificate DER.
    /// </summary>
    /// <remarks>
    /// The <c>BEGIN</c>/<c>END</c> headers are removed by their full text and line breaks are dropped.
    /// Only a standalone certificate should reach this method; a PEM bundle must be separated first,
    /// because removing every occurrence of the marker text would merge the blocks.
    /// </remarks>
    public static string UnwrapCertificate(string pemCertificate)
    {
        if (string.IsNullOrWhiteSpace(pemCertificate))
        {
            return string.Empty;
        }

        // Markers go before line breaks, so for a single certificate only the Base64 text remains;
        // with two blocks the bodies would be joined into one string that no longer decodes as one
        // certificate.
        return pemCertificate
            .Replace(PemCertificateBegin, string.Empty, StringComparison.Ordinal)
            .Replace(PemCertificateEnd, string.Empty, StringComparison.Ordinal)
            .Replace("\r", string.Empty, StringComparison.Ordinal)
            .Replace("\n", string.Empty, StringComparison.Ordinal)
            .Trim();
    }

    /// <summary>
    /// Splits a PEM bundle into the Base64 certificate body of each <c>CERTIFICATE</c> block, in order.
    /// </summary>
    /// <remarks>
    /// The body is whitespace-stripped so the result decodes straight back to the certificate DER.
    /// Only <c>CERTIFICATE</c> blocks are extracted: a bundle that also carries a private key or a
    /// certificate request must not have those labels matched.
    /// </remarks>
    public static List<string> SplitPemToBase64Certificates(string pemCertificates)
    {
        var certificates = new List<string>();
        if (string.IsNullOrWhiteSpace(pemCertificates))
        {
            return certificates;
        }

        var searchFrom = 0;
        while (true)
        {
            // Ordinal search matches the marker text exactly, so a lower-case or differently
            // labelled block is skipped.
            var begin = pemCertificates.IndexOf(PemCertificateBegin, searchFrom, StringComparison.Ordinal);
            if (begin < 0)
            {
                return certificates;
            }

            var bodyStart = begin + PemCertificateBegin.Length;
            var end = pemCertificates.IndexOf(PemCertificateEnd, bodyStart, StringComparison.Ordinal);
            // A BEGIN with no END after it ends the scan, and certificates found before it are
            // still returned.
            if (end < 0)
            {
                return certificates;
            }

            // Whitespace is removed from inside the body too, so wrapped Base64 such as
            // "MIIB\nCgYJ" becomes "MIIBCgYJ".
            certificates.Add(Regex.Replace(pemCertificates[bodyStart..end], @"\s+", ""));
            // The search restarts after this END marker, so blocks are returned in the order they
            // appear and none is read twice.
            searchFrom = end + PemCertificateEnd.Length;
        }
    }

    /// <summary>
    /// Extracts the Base64 body of every PEM block in the bundle, whatever its label, in order.
    /// </summary>
    /// <remarks>
    /// <see cref="SplitPemToBase64Certificates"/> matches only the <c>CERTIFICATE</c> label; this reads
    /// every block, with its body whitespace-stripped.
    /// </remarks>
    public static List<string> SplitPemToBase64BlocksOfAnyLabel(string pem)
    {
        if (string.IsNullOrWhiteSpace(pem))
        {
            return new List<string>();
        }

        // Singleline lets '.' span line breaks; the body group already matches newlines because it
        // is a negated class.
        return Regex
            .Matches(pem, AnyLabelPemBlockPattern, RegexOptions.Singleline)
            .Select(block => Regex.Replace(block.Groups["body"].Value, @"\s+", ""))
            .ToList();
    }

    /// <summary>
    /// Rewrites every labelled PEM block whose body decodes to a certificate onto the
    /// <c>CERTIFICATE</c> label, leaving other blocks and any text outside the blocks untouched.
    /// </summary>
    /// <remarks>
    /// <see cref="SplitPemCertificates"/> and <see cref="SplitPemToBase64Certificates"/> select blocks by
    /// their <c>CERTIFICATE</c> label, so a certificate stored under another label is only found by them
    /// after this rewrite. A block whose body is not shaped like a certificate, such as a private key,
    /// keeps its label.
    /// </remarks>
    [return: NotNullIfNotNull(nameof(pem))]
    public static string? RelabelPemBlocksAsCertificates(string? pem)
    {
        if (string.IsNullOrEmpty(pem))
        {
            return pem;
        }

        // The match's body is returned verbatim, so every byte between the markers survives: the label
        // is the only thing that changes.
        return Regex.Replace(
            pem,
            AnyLabelPemBlockPattern,
            RelabelPemBlockAsCertificate,
            RegexOptions.Singleline);
    }

    private static string RelabelPemBlockAsCertificate(Match block)
    {
        var body = block.Groups["body"].Value;
        var label = block.Groups["label"].Value;
        // A block already labelled CERTIFICATE is returned as matched, so running the rewrite
        // twice gives the same text.
        if (string.Equals(label, PemCertificateLabel, StringComparison.Ordinal) || !IsShapedLikeCertificate(body))
        {
            return block.Value;
        }

        // The body keeps its own leading and trailing line breaks, so the markers sit on their own
        // lines exactly as before.
        return PemCertificateBegin + body + PemCertificateEnd;
    }

    private static bool IsShapedLikeCertificate(string base64Body)
    {
        var der = Regex.Replace(base64Body, @"\s+", "");
        // Base64 decodes to at most three bytes per four characters, so a buffer of the text's
        // length is always large enough.
        var derBytes = new byte[der.Length];
        if (!Convert.TryFromBase64String(der, derBytes, out var derLength))
        {
            return false;
        }

        try
        {
            // A BER reader rather than DER, so a certificate in non-canonical encoding is still
            // recognised; only the ASN.1 shape is checked: one outer sequence whose first element
            // is a sequence starting with the explicit [0] version tag.
            var reader = new AsnReader(derBytes.AsMemory(0, derLength), AsnEncodingRules.BER);
            var certificate = reader.ReadSequence();
            var signedCertificate = certificate.ReadSequence();

            // Trailing bytes after the outer sequence reject the body, so a key or other structure
            // with extra data keeps its label.
            return !reader.HasData
                && signedCertificate.PeekTag().HasSameClassAndValue(new Asn1Tag(TagClass.ContextSpecific, 0));
        }
        catch (AsnContentException)
        {
            // Malformed ASN.1 is treated as "not a certificate" rather than failing the whole
            // rewrite.
            return false;
        }
    }

    /// <summary>
    /// Splits a PEM bundle into one fully-wrapped PEM certificate per block, preserving their order.
    /// </summary>
    public static List<string> SplitPemCertificates(string pemCertificates)
    {
        var pemCertificateList = new List<string>();

        foreach (var certificateBody in SplitPemToBase64Certificates(pemCertificates))
        {
            // Decoding and re-wrapping yields uniform 76-character lines whatever the input's
            // wrapping; a body that is not valid Base64 throws FormatException here.
            pemCertificateList.Add(WrapCertificate(Convert.FromBase64String(certificateBody)));
        }

        return pemCertificateList;
    }

    /// <summary>
    /// Extracts the common name from an X.509 subject name.
    /// </summary>
    /// <param name="subjectName">Subject name, for example <c>CN=example.test, O=Example</c>.</param>
    /// <returns>The common name, the trimmed subject name when it has none, or an empty string when unavailable.</returns>
    public static string GetCommonName(string subjectName)
    {
        if (string.IsNullOrWhiteSpace(subjectName))
        {
            return string.Empty;
        }

        // Splitting on every comma means a CN whose value contains an escaped comma, for example
        // "CN=a\, b", is cut at that comma.
        foreach (var subjectSegment in subjectName.Split(','))
        {
            var trimmedSegment = subjectSegment.Trim();
            if (trimmedSegment.StartsWith(CommonNamePrefix, StringComparison.OrdinalIgnoreCase))
            {
                // Only the first CN segment is used; "cn=" matches as well because the comparison
                // ignores case.
                return trimmedSegment[CommonNamePrefix.Length..].Trim();
            }
        }

        // A subject with no CN is returned whole, so "O=Example" gives "O=Example".
        return subjectName.Trim();
    }

    /// <summary>
    /// Converts a PEM or bare CSR to DER bytes for persistence or export.
    /// </summary>
    /// <param name="csrPem">The PEM-encoded (or bare) certificate signing request.</param>
    /// <returns>The decoded DER bytes, or <c>null</c> when the input is not valid Base64.</returns>
    public static byte[]? CsrPemToDer(string csrPem) => PemToDer(csrPem);

    /// <summary>
    /// Converts PEM or bare base64 text to the DER bytes it encodes.
    /// </summary>
    /// <remarks>
    /// Only the BEGIN/END markers are stripped.
    /// </remarks>
    public static byte[]? PemToDer(string? pem)
    {
        if (string.IsNullOrWhiteSpace(pem))
        {
            return null;
        }

        try
        {
            // FormatException from invalid Base64 becomes null, so callers get null for both empty
            // and malformed input.
            return Convert.FromBase64String(ScrubHeaders(pem));
        }
        catch (FormatException)
        {
            return null;
        }
    }

    /// <summary>
    /// Canonicalizes a serial number for comparison: trimmed, leading zeros removed, lower-cased,
    /// so formatting differences (leading zeros, case) never defeat a match.
    /// </summary>
    public static string NormalizeSerialNumber(string serialNumber)
    {
        ArgumentNullException.ThrowIfNull(serialNumber);

        // An all-zero serial such as "000" normalises to an empty string, as does "0".
        return serialNumber.Trim().TrimStart('0').ToLowerInvariant();
    }

    /// <summary>
    /// Scrubs a PEM certificate of leading and trailing headers
    /// </summary>
    /// <param name="cert">A PEM-formatted certificate</param>
    /// <returns>The certificate without leading or trailing headers; or <see cref="string.Empty"/> if the input is empty</returns>
    public static string ScrubHeaders(string cert)
    {
        if (string.IsNullOrWhiteSpace(cert))
        {
            return string.Empty;
        }

        // The pattern allows only letters and spaces between the dashes, so BEGIN/END lines of
        // every label are removed; whitespace left in the body is accepted by FromBase64String.
        return Regex.Replace(cert, @"-----[a-z A-Z]+-----", @"").Trim();
    }

    /// <summary>
    /// Colons and all whitespace are removed and the result upper-cased, so "ab:cd ef" becomes
    /// "ABCDEF" for comparison.
    /// </summary>
    public static string NormalizeThumbprint(string thumbprint)
    {
        ArgumentNullException.ThrowIfNull(thumbprint);

        return string.Concat(thumbprint.Where(character => character != ':' && !char.IsWhiteSpace(character)))
            .ToUpperInvariant();
    }

}
