using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Recognises the public CA certificates that every EZ-CA tenant shares, so a RadSec
/// device certificate issued under one of them can neither identify nor select a customer.
/// </summary>
public static class SharedRadSecCertificateAuthorityService
{
    /// <summary>
    /// Lazy builds the parsed certificates once, on first use, and reuses them for every later
    /// call.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    private static readonly Lazy<IReadOnlyList<X509Certificate2>> _sharedCertificateAuthorities = new(LoadSharedCertificateAuthorities);

    /// <summary>
    /// Gets the CA certificates every customer shares, built once from the embedded PEM.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static IReadOnlyList<X509Certificate2> GetSharedCertificateAuthorities() => _sharedCertificateAuthorities.Value;

    /// <summary>
    /// Returns true when the thumbprint is a CA every customer shares.
    /// </summary>
    public static bool IsShared(string thumbprint)
        => ContainsThumbprint(AppConstants.SharedRadSecCertificateAuthorityThumbprints, thumbprint);

    /// <summary>
    /// Returns true when the thumbprint is a CA every customer shares.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static bool IsShared(string thumbprint, IReadOnlyCollection<X509Certificate2> sharedCertificateAuthorities)
    {
        ArgumentNullException.ThrowIfNull(sharedCertificateAuthorities);

        // Compares against thumbprints computed from the parsed certificates rather than the
        // constant list used by the overload above.
        return ContainsThumbprint(sharedCertificateAuthorities.Select(certificate => certificate.Thumbprint), thumbprint);
    }

    /// <summary>
    /// Compares the subject public key of the certificate with the shared CAs, because an
    /// inspected chain certificate can differ from the self-signed CA definition in
    /// encoding details while being signed by the same shared key.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static bool HasSharedPublicKey(X509Certificate2 certificate, IReadOnlyCollection<X509Certificate2> sharedCertificateAuthorities)
    {
        ArgumentNullException.ThrowIfNull(certificate);
        ArgumentNullException.ThrowIfNull(sharedCertificateAuthorities);

        // Matching on the public-key hash lets a reissued or re-encoded CA with the same key count
        // as shared.
        string publicKeyHash = RadiusTlsAcceptedCertificateAuthority.ComputePublicKeyHash(certificate);

        foreach (X509Certificate2 sharedCertificate in sharedCertificateAuthorities)
        {
            string sharedPublicKeyHash = RadiusTlsAcceptedCertificateAuthority.ComputePublicKeyHash(sharedCertificate);

            if (string.Equals(sharedPublicKeyHash, publicKeyHash, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when any of the policy's certificate authorities that is not itself a
    /// shared CA names one of the shared CAs as its issuer, which is what makes a policy
    /// customer-neutral.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static bool IsAnyIssuedBySharedCertificateAuthority(
        IEnumerable<X509Certificate2> policyCertificateAuthorities,
        IReadOnlyCollection<X509Certificate2> sharedCertificateAuthorities)
    {
        ArgumentNullException.ThrowIfNull(policyCertificateAuthorities);
        ArgumentNullException.ThrowIfNull(sharedCertificateAuthorities);

        foreach (X509Certificate2 policyCertificateAuthority in policyCertificateAuthorities)
        {
            // A shared CA in the policy is skipped, so the result only reflects organization CAs
            // chained beneath a shared one.
            if (IsShared(policyCertificateAuthority.Thumbprint, sharedCertificateAuthorities))
            {
                continue;
            }

            foreach (X509Certificate2 sharedCertificateAuthority in sharedCertificateAuthorities)
            {
                // The issuer is matched by name only; the signature is not checked here.
                if (NamesMatch(policyCertificateAuthority.IssuerName, sharedCertificateAuthority.SubjectName))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Explains why a chain that passed through shared CAs did not identify a RadSec
    /// policy, naming the organization CAs in the chain that are missing from the policy.
    /// Returns null when no shared CA was involved or nothing is missing.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static string GetSharedChainRejectionReason(
        IReadOnlyList<X509Certificate2> chainCertificates,
        IReadOnlySet<string> policyThumbprints,
        IReadOnlyCollection<X509Certificate2> sharedCertificateAuthorities)
    {
        ArgumentNullException.ThrowIfNull(chainCertificates);
        ArgumentNullException.ThrowIfNull(policyThumbprints);
        ArgumentNullException.ThrowIfNull(sharedCertificateAuthorities);

        bool sharedCertificateAuthorityWasInChain = false;
        var unrecognisedCertificateAuthorities = new List<X509Certificate2>();

        // Index 0 is the device certificate itself, so only the CAs above it are examined.
        for (int index = 1; index < chainCertificates.Count; index++)
        {
            X509Certificate2 certificateAuthority = chainCertificates[index];

            if (IsShared(certificateAuthority.Thumbprint, sharedCertificateAuthorities))
            {
                sharedCertificateAuthorityWasInChain = true;
            }
            else
            {
                unrecognisedCertificateAuthorities.Add(certificateAuthority);
            }
        }

        // Chains that never touch a shared CA are handled elsewhere, so there is no shared-chain
        // reason to give.
        if (!sharedCertificateAuthorityWasInChain)
        {
            return null;
        }

        // Every CA above the device is shared, so the certificate carries nothing
        // customer-specific.
        if (unrecognisedCertificateAuthorities.Count == 0)
        {
            return "The device certificate is issued directly by a certificate authority its vendor shares with every customer, "
                + "so it cannot identify a RadSec policy";
        }

        var missingCertificateAuthorities = new List<string>();

        foreach (X509Certificate2 certificateAuthority in unrecognisedCertificateAuthorities)
        {
            if (!ContainsThumbprint(policyThumbprints, certificateAuthority.Thumbprint))
            {
                // Subjects are sanitized because they come from the presented certificate and end
                // up in a message that may be logged.
                missingCertificateAuthorities.Add(LogSanitizerService.SanitizeForLog(certificateAuthority.Subject) ?? string.Empty);
            }
        }

        // Every organization CA is already on the policy, so the rejection has another cause.
        if (missingCertificateAuthorities.Count == 0)
        {
            return null;
        }

        return "The device certificate chain goes through certificate authorities its vendor shares with every customer, "
            + "but not every organization certificate authority in it is on the RadSec policy. Add: " + string.Join("; ", missingCertificateAuthorities);
    }

    /// <summary>
    /// Gets the topmost organization certificate authority in a chain. Returns null
    /// when every certificate authority in the chain is shared.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    public static X509Certificate2 GetTopOrganizationCertificateAuthority(
        IReadOnlyList<X509Certificate2> chainCertificates,
        IReadOnlyCollection<X509Certificate2> sharedCertificateAuthorities)
    {
        ArgumentNullException.ThrowIfNull(chainCertificates);
        ArgumentNullException.ThrowIfNull(sharedCertificateAuthorities);

        // Walks from the root end down and stops before index 0, so the device certificate is
        // never returned.
        for (int index = chainCertificates.Count - 1; index >= 1; index--)
        {
            X509Certificate2 certificateAuthority = chainCertificates[index];

            if (!IsShared(certificateAuthority.Thumbprint, sharedCertificateAuthorities))
            {
                return certificateAuthority;
            }
        }

        return null;
    }

    private static bool ContainsThumbprint(IEnumerable<string> thumbprints, string thumbprint)
    {
        // A blank thumbprint never matches, even when the list holds a blank entry.
        if (string.IsNullOrWhiteSpace(thumbprint))
        {
            return false;
        }

        // Only the probe is trimmed; candidates are compared as stored, ignoring case.
        string normalizedThumbprint = thumbprint.Trim();

        foreach (string candidateThumbprint in thumbprints)
        {
            if (string.Equals(candidateThumbprint, normalizedThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matches an issuer name to a subject name by their encoded bytes, falling back to a
    /// case-insensitive comparison of the decoded names.
    /// </summary>
    [UnsupportedOSPlatform("browser")]
    private static bool NamesMatch(X500DistinguishedName issuer, X500DistinguishedName subject)
    {
        // Exact encoded bytes are tried first; the decoded-name fallback catches the same name
        // written with different string encodings or case.
        if (issuer.RawData.AsSpan().SequenceEqual(subject.RawData))
        {
            return true;
        }

        return string.Equals(issuer.Name, subject.Name, StringComparison.OrdinalIgnoreCase);
    }

    [UnsupportedOSPlatform("browser")]
    private static IReadOnlyList<X509Certificate2> LoadSharedCertificateAuthorities()
    {
        var certificateAuthorities = new List<X509Certificate2>();

        foreach (string publicPem in AppConstants.SharedRadSecCertificateAuthorityPems)
        {
            // Any malformed PEM throws here, and because the loader runs inside Lazy the failure
            // surfaces on first access.
            certificateAuthorities.Add(X509Certificate2.CreateFromPem(publicPem.AsSpan()));
        }

        return certificateAuthorities;
    }
}
