using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Chain-completeness checks and EZ-CA service application logic for any
/// Shield CA profile type.
/// </summary>
public static class ShieldCAProfileService
{
    /// <summary>
    /// True when the profile has a parent CA with both an ID and a PEM certificate.
    /// </summary>
    public static bool HasRootCA(IShieldCAProfile profile)
        => !string.IsNullOrWhiteSpace(profile.ParentCAID)
            && !string.IsNullOrWhiteSpace(profile.ParentPEMCertificate);

    /// <summary>
    /// True when the profile has the issuing CA ID and the issuing CA's PEM certificate.
    /// </summary>
    public static bool HasIssuingCA(IShieldCAProfile profile)
        => !string.IsNullOrWhiteSpace(profile.IssuingCAID)
            && !string.IsNullOrWhiteSpace(profile.IssuingPEMCertificate);

    /// <summary>
    /// True when the profile has either the issuing CA certificate or a
    /// pending CSR.
    /// </summary>
    public static bool HasIssuingCertificateOrPendingCSR(IShieldCAProfile profile)
    {
        // HasRootCA, HasIssuingCA and HasUsableIssuingCA do not check for null, so a null profile
        // throws NullReferenceException there instead.
        ArgumentNullException.ThrowIfNull(profile);

        return !string.IsNullOrWhiteSpace(profile.IssuingPEMCertificate)
            || !string.IsNullOrWhiteSpace(profile.PendingCSR);
    }

    /// <summary>
    /// True when the profile has an issuing CA and the parent CA PEM certificate.
    /// </summary>
    public static bool HasIssuingCAWithParentCertificate(IShieldCAProfile profile)
        => HasIssuingCA(profile)
            && !string.IsNullOrWhiteSpace(profile.ParentPEMCertificate);

    /// <summary>
    /// True when the profile has the issuing CA material needed for issuance.
    /// A profile with an external root CA also needs its parent certificate.
    /// </summary>
    public static bool HasUsableIssuingCA(IShieldCAProfile profile)
        => profile.ExternalRootCA
            ? HasIssuingCAWithParentCertificate(profile)
            : HasIssuingCA(profile);

    /// <summary>
    /// True when the profile has every piece of state needed to issue a
    /// certificate today: a usable issuing CA plus an EZ-CA template ID and URL.
    /// </summary>
    public static bool CanIssueCertificates(IShieldCAProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);

        // Checks the CA material first, then the template and URL; all three must be non-blank.
        return HasUsableIssuingCA(profile)
            && !string.IsNullOrWhiteSpace(profile.IssuingCATemplate)
            && !string.IsNullOrWhiteSpace(profile.EZCAUrl);
    }

    /// <summary>
    /// Copies the EZ-CA service URL onto the profile, and its default location when one is set.
    /// </summary>
    public static void ApplyEZCAService(IShieldCAProfile profile, DBShieldCyretroService dbEZCA)
    {
        ArgumentNullException.ThrowIfNull(profile);
        ArgumentNullException.ThrowIfNull(dbEZCA);

        // The URL is always overwritten, even with a blank value, while the location is only
        // replaced when the service has one.
        profile.EZCAUrl = dbEZCA.URL;

        if (!string.IsNullOrWhiteSpace(dbEZCA.DefaultLocation))
        {
            profile.CALocation = dbEZCA.DefaultLocation;
        }
    }

    /// <summary>
    /// Records a pending CSR for the issuing CA and marks setup as unfinished.
    /// </summary>
    public static void RecordPendingCSR(IShieldCAProfile profile, string issuingCAID, string csr)
    {
        ArgumentNullException.ThrowIfNull(profile);
        ArgumentException.ThrowIfNullOrWhiteSpace(issuingCAID);
        ArgumentException.ThrowIfNullOrWhiteSpace(csr);

        profile.PendingCSR = csr;
        profile.IssuingCAID = issuingCAID;
        // Setup stays unfinished until the signed issuing certificate is recorded.
        profile.FinishedSetup = false;
    }

    /// <summary>
    /// Stores the certificates of an external CA chain on the profile. Returns
    /// whether the issuing CA ID was a valid GUID and was therefore stored.
    /// </summary>
    public static bool RecordExternalCACertificates(IShieldCAProfile profile, EZCAShieldCAsCreatedModel caCreated)
    {
        ArgumentNullException.ThrowIfNull(profile);
        ArgumentNullException.ThrowIfNull(caCreated);

        // Clearing the CSR and parent ID marks the chain as externally supplied, not waiting on a
        // signing request.
        profile.PendingCSR = string.Empty;
        profile.ParentCAID = string.Empty;
        profile.ParentPEMCertificate = caCreated.ParentPEM;

        // An invalid ID leaves the previous issuing CA ID in place, but the PEM and external flag
        // below are still written; callers must check the return value.
        bool issuingCAIDIsValid = FormatCheckerService.IsGuid(caCreated.IssuingCAID);

        if (issuingCAIDIsValid)
        {
            profile.IssuingCAID = caCreated.IssuingCAID;
        }

        profile.IssuingPEMCertificate = caCreated.IssuingPEM;

        // A blank template ID keeps the existing template rather than erasing it.
        if (!string.IsNullOrWhiteSpace(caCreated.TemplateID))
        {
            profile.IssuingCATemplate = caCreated.TemplateID;
        }

        profile.ExternalRootCA = true;
        return issuingCAIDIsValid;
    }
}
