/*
 * Builds a support chat start request from the signed-in user plus the product, tool, plan level
 * and page URL. A display name that fails the length check and a contact address that fails the
 * email check are sent as empty strings rather than rejecting the request.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static class SupportChatStartRequestService
{
    public static SupportChatStartRequestModel BuildStartRequest(
        SupportSignedInUserModel signedInUser,
        SupportProduct product,
        string toolName,
        int supportPlanLevel,
        string pageUrl)
    {
        ArgumentNullException.ThrowIfNull(signedInUser);

        string displayName = signedInUser.DisplayName;
        // When the checker rejects the name against the 256 limit, the request carries an empty
        // name instead of throwing.
        if (false == FormatCheckerService.IsDisplayTextWithinLength(displayName, 256))
        {
            displayName = string.Empty;
        }

        string contactAddress = signedInUser.Email;
        bool isVerified = signedInUser.IsEmailVerified;

        // Verification is cleared together with the address, so the request never marks an empty
        // contact address as verified.
        if (false == ObjectValidationService.IsSupportChatEmailAddress(contactAddress))
        {
            contactAddress = string.Empty;
            isVerified = false;
        }

        // A null page URL is sent as empty. The plan level becomes a priority here, so level 2
        // gives Urgent.
        return new SupportChatStartRequestModel(
            signedInUser.TenantID,
            signedInUser.ObjectID,
            displayName,
            contactAddress,
            isVerified,
            product,
            toolName,
            SupportPriorityMapper.FromPlanLevel(supportPlanLevel),
            string.Empty,
            pageUrl ?? string.Empty);
    }
}
