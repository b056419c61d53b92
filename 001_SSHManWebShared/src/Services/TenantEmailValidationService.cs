/*
 * Checks a tenant email request in a fixed order. It returns the first failure as an unsuccessful
 * APIResultModel with an "Error:" message, or a successful result when every check passes.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services
{
    public static class TenantEmailValidationService
    {
        public static APIResultModel ValidateTenantEmailContent(string? subject, string? emailBody)
        {
            if (string.IsNullOrWhiteSpace(subject))
            {
                return new APIResultModel(false, "Error: Subject is empty");
            }

            if (string.IsNullOrWhiteSpace(emailBody))
            {
                return new APIResultModel(false, "Error: Message is empty");
            }

            return new APIResultModel(true);
        }

        public static APIResultModel ValidateTenantEmailRequest(TenantEmailRequest? request)
        {
            if (request == null)
            {
                return new APIResultModel(false, "Error: Request is null");
            }

            // Content is checked before recipients, so a request with an empty subject and no
            // tenant IDs reports the subject.
            var contentValidation = ValidateTenantEmailContent(request.Subject, request.EmailBody);

            if (!contentValidation.Success)
            {
                return contentValidation;
            }

            if (request.TenantIDs == null || request.TenantIDs.Count == 0)
            {
                return new APIResultModel(false, "Error: at least one tenant ID is required");
            }

            // Any tenant ID for which FormatCheckerService.IsGuid returns false fails the whole
            // request, and the message does not say which ID.
            foreach (var tenantID in request.TenantIDs)
            {
                if (!FormatCheckerService.IsGuid(tenantID))
                {
                    return new APIResultModel(false, "Error: Invalid Tenant ID");
                }
            }

            return new APIResultModel(true);
        }
    }
}
