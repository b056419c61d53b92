using System.Formats.Asn1;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Verifies and decodes PIV attestation certificates. A slot attestation
/// certificate is chained beneath the security-token attestation certificate,
/// which is issued by a vendor PIV root.
/// </summary>
public static class SmartCardAttestationService
{
    /// <summary>
    /// Inverts the type-to-byte map so a byte read from the form-factor extension gives the model
    /// name; this throws at type load if two types share a byte.
    /// </summary>
    private static readonly Dictionary<byte, string> _securityTokenTypesByAttestedFormFactor = SmartCardTypes.YubiKeyAttestedFormFactors
        .ToDictionary(x => x.Value, x => x.Key);

    /// <summary>
    /// Determines whether the slot attestation certificate was signed by the
    /// supplied security-token attestation certificate, which is in turn
    /// issued by a trusted vendor root.
    /// </summary>
    public static bool IsValidSlotAttestationChain(
        X509Certificate2 slotAttestationCertificate,
        X509Certificate2 securityTokenAttestationCertificate,
        X509Certificate2Collection trustedCertificates)
    {
        ArgumentNullException.ThrowIfNull(slotAttestationCertificate);
        ArgumentNullException.ThrowIfNull(securityTokenAttestationCertificate);
        ArgumentNullException.ThrowIfNull(trustedCertificates);

        using X509Chain chain = CreateVendorChain(trustedCertificates);
        // The token certificate is offered as an intermediate so the builder can place it between
        // the slot certificate and the vendor root.
        chain.ChainPolicy.ExtraStore.Add(securityTokenAttestationCertificate);

        // A failed build is only accepted for the one known AuthenTrend basic-constraints fault.
        if (!chain.Build(slotAttestationCertificate) && !IsEarlyAuthenTrendChain(chain))
        {
            return false;
        }

        // Fewer than three elements would mean the slot certificate chained to a root without
        // passing through a token certificate.
        if (chain.ChainElements.Count < 3)
        {
            return false;
        }

        // Element 1 must be exactly the supplied token certificate, not some other intermediate
        // from the trusted set.
        return chain.ChainElements[1].Certificate.RawData.AsSpan()
            .SequenceEqual(securityTokenAttestationCertificate.RawData);
    }

    /// <summary>
    /// Determines whether the security-token attestation certificate is issued
    /// by a trusted vendor root and is not itself the trust anchor.
    /// </summary>
    public static bool IsValidSecurityTokenAttestationChain(
        X509Certificate2 securityTokenAttestationCertificate,
        X509Certificate2Collection trustedCertificates)
    {
        ArgumentNullException.ThrowIfNull(securityTokenAttestationCertificate);
        ArgumentNullException.ThrowIfNull(trustedCertificates);

        foreach (X509Certificate2 trustedCertificate in trustedCertificates)
        {
            // A token certificate equal to a trusted root would build a trivially valid
            // one-element chain, so it is refused.
            if (trustedCertificate.RawData.AsSpan()
                .SequenceEqual(securityTokenAttestationCertificate.RawData))
            {
                return false;
            }
        }

        using X509Chain chain = CreateVendorChain(trustedCertificates);
        return chain.Build(securityTokenAttestationCertificate);
    }

    /// <summary>
    /// Builds a chain policy that trusts only the supplied vendor roots.
    /// Self-signed certificates go to the custom trust store; the others are
    /// offered as intermediates.
    /// </summary>
    private static X509Chain CreateVendorChain(X509Certificate2Collection trustedCertificates)
    {
        X509Chain chain = new();
        // Only the supplied roots and intermediates are used, with no revocation lookups or
        // downloads, so the result depends on nothing outside these inputs.
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
        chain.ChainPolicy.DisableCertificateDownloads = true;

        foreach (X509Certificate2 trustedCertificate in trustedCertificates)
        {
            // Matching subject and issuer bytes mark a self-signed certificate and make it a trust
            // anchor; all others can only serve as intermediates.
            if (trustedCertificate.SubjectName.RawData.AsSpan()
                .SequenceEqual(trustedCertificate.IssuerName.RawData))
            {
                chain.ChainPolicy.CustomTrustStore.Add(trustedCertificate);
                continue;
            }

            chain.ChainPolicy.ExtraStore.Add(trustedCertificate);
        }

        return chain;
    }

    /// <summary>
    /// Accepts a three-element chain anchored at a trusted AuthenTrend root
    /// whose only fault is invalid basic constraints on the intermediate.
    /// </summary>
    private static bool IsEarlyAuthenTrendChain(X509Chain chain)
    {
        if (chain.ChainElements.Count != 3)
        {
            return false;
        }

        X509ChainElement leaf = chain.ChainElements[0];
        X509ChainElement intermediate = chain.ChainElements[1];
        X509ChainElement root = chain.ChainElements[2];

        bool rootIsTrustedAuthenTrend = chain.ChainPolicy.CustomTrustStore
            .Contains(root.Certificate)
            && IsAuthenTrendRootName(root.Certificate.GetNameInfo(X509NameType.SimpleName, false));
        // Any other status on any element, including on the leaf or root, rejects the chain.
        bool onlyBasicConstraintsWereMissing = leaf.ChainElementStatus.Length == 0
            && intermediate.ChainElementStatus.Length == 1
            && intermediate.ChainElementStatus[0].Status == X509ChainStatusFlags.InvalidBasicConstraints
            && root.ChainElementStatus.Length == 0;

        return rootIsTrustedAuthenTrend && onlyBasicConstraintsWereMissing;
    }

    /// <summary>
    /// Determines whether the attestation certificate was issued by an
    /// AuthenTrend PIV root.
    /// </summary>
    public static bool IsIssuedByAuthenTrend(X509Certificate2 securityTokenAttestationCertificate)
    {
        ArgumentNullException.ThrowIfNull(securityTokenAttestationCertificate);

        // Reads the issuer name (the second argument is true), not the subject.
        return IsAuthenTrendRootName(
            securityTokenAttestationCertificate.GetNameInfo(X509NameType.SimpleName, true));
    }

    /// <summary>
    /// The comparison is ordinal and case-sensitive, and it only checks the prefix.
    /// </summary>
    private static bool IsAuthenTrendRootName(string commonName)
        => commonName.StartsWith("AT PIV Root CA", StringComparison.Ordinal);

    /// <summary>
    /// Reads the security-token serial number protected by the supplied
    /// attestation certificates, using AuthenTrend's certificate format when
    /// applicable.
    /// </summary>
    public static string GetAttestedSerialNumber(
        X509Certificate2 slotAttestationCertificate,
        X509Certificate2 securityTokenAttestationCertificate)
    {
        ArgumentNullException.ThrowIfNull(slotAttestationCertificate);
        ArgumentNullException.ThrowIfNull(securityTokenAttestationCertificate);

        return IsIssuedByAuthenTrend(securityTokenAttestationCertificate)
            ? GetAuthenTrendAttestedSerialNumber(slotAttestationCertificate)
            : GetAttestedSerialNumber(slotAttestationCertificate);
    }

    private static string GetAuthenTrendAttestedSerialNumber(X509Certificate2 slotAttestationCertificate)
    {
        // The attested serial is serial[0:4]; serial[4:16] must be all zero.
        ReadOnlySpan<byte> serialNumber = slotAttestationCertificate.SerialNumberBytes.Span;

        // Only the 16-byte layout is understood; any other length is refused.
        if (serialNumber.Length != 16)
        {
            return null;
        }

        if (serialNumber[4..].ContainsAnyExcept((byte)0))
        {
            return null;
        }

        // For example, bytes 0A 1B 2C 3D followed by twelve zero bytes give "0A1B2C3D".
        return Convert.ToHexString(serialNumber[..4]);
    }

    /// <summary>
    /// Parses the Yubico serial number slot attestation extension as a DER
    /// integer. Returns null when the extension is absent or not a
    /// non-negative integer.
    /// </summary>
    public static string GetAttestedSerialNumber(X509Certificate2 slotAttestationCertificate)
    {
        ArgumentNullException.ThrowIfNull(slotAttestationCertificate);

        X509Extension serialNumberExtension = slotAttestationCertificate.Extensions["1.3.6.1.4.1.41482.3.7"];

        if (serialNumberExtension is null)
        {
            return null;
        }

        try
        {
            BigInteger serial = AsnDecoder.ReadInteger(
                serialNumberExtension.RawData,
                AsnEncodingRules.DER,
                out int bytesConsumed);

            // Trailing bytes after the integer or a negative value make the extension unusable.
            if (bytesConsumed != serialNumberExtension.RawData.Length || serial.Sign < 0)
            {
                return null;
            }

            // The serial is returned in decimal, unlike the AuthenTrend hex form.
            return serial.ToString();
        }
        catch (AsnContentException)
        {
            return null;
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return null;
        }
    }

    /// <summary>
    /// Maps the attestation certificates to the security-token type the
    /// security-token reported. AuthenTrend tokens are reported as their card
    /// model. Returns null when the extensions are absent or the reported form
    /// factor is unknown.
    /// </summary>
    public static string GetAttestedSecurityTokenType(X509Certificate2 slotAttestationCertificate, X509Certificate2 securityTokenAttestationCertificate)
    {
        ArgumentNullException.ThrowIfNull(securityTokenAttestationCertificate);

        if (IsIssuedByAuthenTrend(securityTokenAttestationCertificate))
        {
            // Every AuthenTrend-issued token is reported as this single model, with the slot
            // certificate's extensions ignored.
            return "AuthenTrend ATKey.Card NFC";
        }

        return GetAttestedSecurityTokenType(slotAttestationCertificate);
    }

    /// <summary>
    /// Decodes the YubiKey firmware and form factor attestation extensions.
    /// Returns null unless the firmware major version is 5 and the form factor
    /// is known.
    /// </summary>
    public static string GetAttestedSecurityTokenType(X509Certificate2 slotAttestationCertificate)
    {
        ArgumentNullException.ThrowIfNull(slotAttestationCertificate);

        X509Extension firmwareExtension = slotAttestationCertificate.Extensions["1.3.6.1.4.1.41482.3.3"];
        X509Extension formFactorExtension = slotAttestationCertificate.Extensions["1.3.6.1.4.1.41482.3.9"];

        if (firmwareExtension is null || formFactorExtension is null)
        {
            return null;
        }

        // The firmware extension must be exactly three bytes, and only major version 5 is mapped.
        bool firmwareIsVersionFive = firmwareExtension.RawData.Length == 3
            && firmwareExtension.RawData[0] == 5;

        if (!firmwareIsVersionFive || formFactorExtension.RawData.Length != 1)
        {
            return null;
        }

        // An unknown form-factor byte leaves the type null.
        _securityTokenTypesByAttestedFormFactor.TryGetValue(formFactorExtension.RawData[0], out string securityTokenType);
        return securityTokenType;
    }

    /// <summary>
    /// Reads the credential's PIV slot from the slot attestation certificate
    /// name, whose last word is the slot in hexadecimal. Returns null when the
    /// name does not end in a two-digit hex slot.
    /// </summary>
    public static string GetAttestedSlot(X509Certificate2 slotAttestationCertificate)
    {
        ArgumentNullException.ThrowIfNull(slotAttestationCertificate);

        string commonName = slotAttestationCertificate.GetNameInfo(X509NameType.SimpleName, false);
        int separatorIndex = commonName.LastIndexOf(' ');

        if (separatorIndex < 0)
        {
            return null;
        }

        // For example, a name ending in " 9A" gives "9a"; the slot is lower-cased so callers can
        // compare it ordinally.
        string slot = commonName[(separatorIndex + 1)..].ToLowerInvariant();

        if (slot.Length != 2 || !slot.All(Uri.IsHexDigit))
        {
            return null;
        }

        return slot;
    }
}
