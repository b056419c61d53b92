using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Evaluates DBShield authentication types against identity domain and alt account settings.
/// </summary>
public static class IdentityAuthTypeService
{
    /// <summary>
    /// Checks whether an authentication type is allowed by an identity domain.
    /// </summary>
    /// <param name="authType">The requested authentication type.</param>
    /// <param name="domain">The identity domain.</param>
    /// <returns>Whether the domain allows the authentication type.</returns>
    public static bool DomainAllowsAuthType(string authType, DBShieldIdentityDomain domain)
    {
        // Throws on a null domain through the property access.
        return AllowsAuthType(authType, domain.MFAExistingDomain, domain.GovID, domain.ITDeskBootstrap);
    }

    /// <summary>
    /// Checks whether an authentication type is allowed by an alt account.
    /// </summary>
    /// <param name="authType">The requested authentication type.</param>
    /// <param name="altAccount">The alt account.</param>
    /// <returns>Whether the alt account allows the authentication type.</returns>
    public static bool AltAccountAllowsAuthType(string authType, DBShieldAltAccount altAccount)
    {
        return AllowsAuthType(authType, altAccount.MFAExistingDomain, altAccount.GovID, altAccount.ITDeskBootstrap);
    }

    /// <summary>
    /// Checks whether an alt account has an allowed onboarding method.
    /// </summary>
    /// <param name="altAccountMFA">Whether the alt account allows MFA.</param>
    /// <param name="altAccountGovID">Whether the alt account allows government ID.</param>
    /// <param name="domainMFA">Whether the domain allows MFA.</param>
    /// <param name="domainGovID">Whether the domain allows government ID.</param>
    /// <param name="domainITDeskBootstrap">Whether the domain allows IT desk bootstrap.</param>
    /// <returns>Whether the alt account has an allowed onboarding method.</returns>
    public static bool AltAccountHasOnboardingMethod(
        bool altAccountMFA,
        bool altAccountGovID,
        bool domainMFA,
        bool domainGovID,
        bool domainITDeskBootstrap
    )
    {
        // IT desk bootstrap at domain level is enough by itself, whatever the alt account allows.
        return (altAccountMFA && domainMFA) || (altAccountGovID && domainGovID) || domainITDeskBootstrap;
    }

    /// <summary>
    /// Checks whether an alt account has an allowed credential type.
    /// </summary>
    /// <param name="altAccountSmartCard">Whether the alt account allows smart cards.</param>
    /// <param name="altAccountFIDO2">Whether the alt account allows FIDO2.</param>
    /// <param name="domainSmartCard">Whether the domain allows smart cards.</param>
    /// <param name="domainFIDO2">Whether the domain allows FIDO2.</param>
    /// <returns>Whether the alt account has an allowed credential type.</returns>
    public static bool AltAccountHasCredential(
        bool altAccountSmartCard,
        bool altAccountFIDO2,
        bool domainSmartCard,
        bool domainFIDO2
    )
    {
        // A method counts only when both the alt account and the domain enable it.
        return (altAccountSmartCard && domainSmartCard) || (altAccountFIDO2 && domainFIDO2);
    }

    private static bool AllowsAuthType(
        string authType,
        bool mfaExistingDomain,
        bool govID,
        bool itDeskBootstrap
    )
    {
        // Exact, case-sensitive matches; unknown or null types are denied.
        return authType switch
        {
            _ when authType == "MFAAuth" => mfaExistingDomain,
            _ when authType == "GovIDAuth" => govID,
            _ when authType == "AdminBootstrapAuth" => itDeskBootstrap,
            _ => false
        };
    }
}
