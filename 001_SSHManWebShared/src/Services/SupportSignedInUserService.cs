/*
 * Reads identity claims from a ClaimsPrincipal into a support user model, and checks whether a
 * typed contact address or a tenant ID matches that user. Each claim lookup takes the first
 * non-blank value from an ordered list of claim types, trimmed. GetSignedInUser chooses the
 * contact email in priority order: a claimed email with a true verification claim, then a member
 * user principal name, then the claimed email left unverified. Guest sign-in names containing
 * #EXT#, and tenant account addresses, are treated as undeliverable and are never chosen as the
 * contact email.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static class SupportSignedInUserService
{
    private const string DisplayNameClaimType = "name";
    private const string GivenNameClaimType = "given_name";
    private const string SurnameClaimType = "family_name";
    private const string EmailClaimType = "email";
    private const string PreferredUsernameClaimType = "preferred_username";
    private const string UserPrincipalNameClaimType = "upn";
    private const string EmailVerifiedClaimType = "xms_edov";
    private const string ObjectIDClaimType = "oid";
    private const string MappedObjectIDClaimType = "http://schemas.microsoft.com/identity/claims/objectidentifier";
    private const string TenantIDClaimType = "tid";
    private const string MappedTenantIDClaimType = "http://schemas.microsoft.com/identity/claims/tenantid";
    private const string IdentityProviderClaimType = "idp";
    private const string MappedIdentityProviderClaimType = "http://schemas.microsoft.com/identity/claims/identityprovider";
    private const string PersonalMicrosoftAccountTenantID = "9188040d-6c67-4c5b-b112-36a304b66dad";

    public static SupportSignedInUserModel GetSignedInUser(ClaimsPrincipal user)
    {
        ArgumentNullException.ThrowIfNull(user);

        string displayName = GetFirstClaimValue(user, DisplayNameClaimType);
        string claimedEmail = GetFirstClaimValue(
            user,
            EmailClaimType,
            "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress");
        string tenantID = GetFirstClaimValue(
            user,
            MappedTenantIDClaimType,
            TenantIDClaimType);
        string memberUserPrincipalName = GetMemberUserPrincipalName(user);
        string email = string.Empty;
        bool isEmailVerified = false;
        // A claimed email counts only if it is non-empty and deliverable. Blank claims already
        // come back empty from GetFirstClaimValue.
        bool hasClaimedEmail = claimedEmail.Length > 0 &&
            false == IsUndeliverableAddress(claimedEmail);

        if (hasClaimedEmail && HasVerifiedEmailClaim(user))
        {
            email = claimedEmail;
            isEmailVerified = true;
        }
        else if (memberUserPrincipalName.Length > 0 &&
            false == IsUndeliverableAddress(memberUserPrincipalName))
        {
            email = memberUserPrincipalName;
            isEmailVerified = true;
        }
        else if (hasClaimedEmail)
        {
            // If no branch matches, the email stays empty and unverified.
            email = claimedEmail;
        }

        // The sign-in name starts from the raw claimed email, even when that email was rejected as
        // a contact address above. Only guest names are blanked here.
        string signInName = claimedEmail;
        if (IsGuestSignInName(signInName))
        {
            signInName = string.Empty;
        }

        return new SupportSignedInUserModel(
            displayName,
            email,
            isEmailVerified,
            GetFirstClaimValue(
                user,
                MappedObjectIDClaimType,
                ObjectIDClaimType),
            tenantID,
            GetFirstClaimValue(
                user,
                GivenNameClaimType,
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname"),
            GetFirstClaimValue(
                user,
                SurnameClaimType,
                "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname"),
            signInName);
    }

    /// <summary>
    /// Returns true only when the typed address matches the user's email and that email was marked
    /// verified at sign-in.
    /// </summary>
    public static bool IsContactEmailVerified(
        string? typedContactEmail,
        SupportSignedInUserModel? signedInUser)
    {
        return signedInUser is not null &&
            signedInUser.IsEmailVerified &&
            IsSignedInUsersAddress(typedContactEmail, signedInUser);
    }

    public static bool IsSignedInUsersAddress(
        string? typedContactEmail,
        [NotNullWhen(true)] SupportSignedInUserModel? signedInUser)
    {
        // Blank values and undeliverable typed addresses never match, so an empty stored email
        // cannot equal an empty typed one.
        if (signedInUser is null ||
            string.IsNullOrWhiteSpace(signedInUser.Email) ||
            string.IsNullOrWhiteSpace(typedContactEmail) ||
            IsUndeliverableAddress(typedContactEmail))
        {
            return false;
        }

        return string.Equals(
            typedContactEmail,
            signedInUser.Email,
            StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsSignedInToTenant(
        [NotNullWhen(true)] SupportSignedInUserModel? signedInUser,
        string? tenantID)
    {
        // Both sides are parsed as GUIDs, so differences such as letter case or braces don't
        // matter. An unparsable ID on either side gives false.
        return signedInUser is not null &&
            Guid.TryParse(signedInUser.TenantID, out Guid signedInTenantID) &&
            Guid.TryParse(tenantID, out Guid expectedTenantID) &&
            signedInTenantID == expectedTenantID;
    }

    /// <summary>
    /// A null address gives false.
    /// </summary>
    public static bool IsGuestSignInName(string? address)
    {
        return address is not null &&
            address.Contains("#EXT#", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsUndeliverableAddress(string? address)
    {
        return IsGuestSignInName(address) ||
            FormatCheckerService.IsTenantAccountAddress(address);
    }

    /// <summary>
    /// Returns the upn or preferred_username value only when there is no identity-provider claim
    /// and the tenant ID differs from PersonalMicrosoftAccountTenantID. In every other case it
    /// returns empty.
    /// </summary>
    public static string GetMemberUserPrincipalName(ClaimsPrincipal user)
    {
        ArgumentNullException.ThrowIfNull(user);

        string tenantID = GetFirstClaimValue(
            user,
            MappedTenantIDClaimType,
            TenantIDClaimType);
        bool hasNativeUserPrincipalName = 0 == GetFirstClaimValue(
            user,
            IdentityProviderClaimType,
            MappedIdentityProviderClaimType).Length &&
            false == string.Equals(
                tenantID,
                PersonalMicrosoftAccountTenantID,
                StringComparison.OrdinalIgnoreCase);
        // The upn claim types are tried before preferred_username, so a user who has both gets the
        // upn value.
        string socialUserPrincipalName = GetFirstClaimValue(
            user,
            UserPrincipalNameClaimType,
            "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn",
            PreferredUsernameClaimType);

        // The candidate must contain @, must not be a guest name, and must have no inner
        // whitespace. Outer whitespace was already trimmed by GetFirstClaimValue.
        if (false == hasNativeUserPrincipalName ||
            false == socialUserPrincipalName.Contains('@') ||
            IsGuestSignInName(socialUserPrincipalName) ||
            socialUserPrincipalName.Any(char.IsWhiteSpace))
        {
            return string.Empty;
        }

        return socialUserPrincipalName;
    }

    /// <summary>
    /// Only a claim that parses as boolean true counts. "True" and "true" pass, while "1" or a
    /// missing claim give false.
    /// </summary>
    private static bool HasVerifiedEmailClaim(ClaimsPrincipal user)
    {
        return bool.TryParse(
            GetFirstClaimValue(user, EmailVerifiedClaimType),
            out bool isEmailVerified) &&
            isEmailVerified;
    }

    /// <summary>
    /// Claim types are tried in the given order. Only the first claim of each type is read, so if
    /// that claim is blank the lookup moves to the next type even when a later claim of the same
    /// type has a value.
    /// </summary>
    private static string GetFirstClaimValue(ClaimsPrincipal user, params string[] claimTypes)
    {
        foreach (string claimType in claimTypes)
        {
            string? value = user.FindFirst(claimType)?.Value;
            if (string.IsNullOrWhiteSpace(value) == false)
            {
                return value.Trim();
            }
        }

        return string.Empty;
    }
}
