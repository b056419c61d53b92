/*
 * Validates support chat and support email inputs, and each public method returns an
 * APIResultModel whose flag gives the outcome and whose message names the first rule broken.
 * Checks run in a fixed order and stop at the first failure, so a caller sees one problem at a
 * time. Private helpers for page URLs and locales, and the shared email-address rule, feed the
 * validators, while character and format tests come from FormatCheckerService. Several limits
 * appear both in a message string and in the check, so a change to one needs the other.
 */
using System.Net.Mail;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static partial class ObjectValidationService
{
    /// <summary>
    /// Describes the rules IsSupportChatPageUrl applies, including the 2048 limit that method
    /// writes as a literal, so the two change together.
    /// </summary>
    public static readonly string SupportChatPageUrlMessage =
        "Page URL must be empty or an https URL of at most 2048 characters, with no query, fragment, user info or unprintable characters";
    public static readonly string SupportChatUserDisplayNameMessage =
        "User display name must be at most 256 characters, with no control or text-direction characters";
    public static readonly string SupportChatTooManyAttachmentsMessage =
        "A message can carry at most 5 files";
    public static readonly string SupportContactEmailTooLongMessage =
        "Please enter an email address of at most 256 characters.";
    public static readonly string SupportContactPhoneTooLongMessage =
        "Please enter a phone number of at most 64 characters.";
    public static readonly string SupportChatContactNameMessage =
        "Name must be at most 256 characters, with no control or text-direction characters";

    /// <summary>
    /// Interpolated once, when the type initializes, so the text shows
    /// MaximumSupportCustomerEmailToAddresses as it stands at that moment.
    /// </summary>
    public static readonly string SupportCustomerEmailToAddressesMessage =
        $"An email needs between 1 and {MaximumSupportCustomerEmailToAddresses} valid To addresses";
    public static readonly string SupportCustomerEmailCcAddressesMessage =
        "An email can have at most 1 valid CC address";
    public static readonly string SupportCustomerEmailSubjectMessage =
        "Subject must be 1 to 256 characters, with no control or text-direction characters";
    public static readonly string SupportCustomerEmailToolNameMessage =
        "Tool name must be 1 to 100 characters, with no control or text-direction characters";
    public static readonly string SupportCustomerEmailHtmlBodyMessage =
        $"Body must be 1 to {MaximumSupportCustomerEmailHtmlBodyLength} characters of HTML";

    /// <summary>
    /// Order of checks: null model, null Text, null attachment list, attachment count, ID format,
    /// duplicate IDs, emptiness, then text length.
    /// </summary>
    public static APIResultModel ValidateSupportChatMessage(SupportChatSendModel chatMessage)
    {
        if (chatMessage == null)
        {
            return new APIResultModel(false, "Message cannot be null");
        }

        // Null Text is rejected rather than treated as empty, so the Length read further down
        // never sees null.
        if (chatMessage.Text == null)
        {
            return new APIResultModel(false, SupportChatTextNullMessage);
        }

        if (chatMessage.AttachmentIDs == null)
        {
            return new APIResultModel(false, SupportChatAttachmentIDsNullMessage);
        }

        // Checked before the format check below, which re-parses every ID.
        if (chatMessage.AttachmentIDs.Count > 5)
        {
            return new APIResultModel(false, SupportChatTooManyAttachmentsMessage);
        }

        if (!chatMessage.AttachmentIDs.All(FormatCheckerService.IsCanonicalGuid))
        {
            return new APIResultModel(false, SupportChatAttachmentIDMessage);
        }

        // Ordinal comparison treats two IDs as equal only when their text is identical; two equal
        // IDs give 1 distinct value against a Count of 2, and the message fails.
        if (chatMessage.AttachmentIDs.Distinct(StringComparer.Ordinal).Count() != chatMessage.AttachmentIDs.Count)
        {
            return new APIResultModel(false, SupportChatDuplicateAttachmentMessage);
        }

        // Text and attachments are alternatives: whitespace-only text passes when at least one
        // attachment is present, and a message without attachments needs some non-whitespace text.
        if (string.IsNullOrWhiteSpace(chatMessage.Text) && chatMessage.AttachmentIDs.Count == 0)
        {
            return new APIResultModel(false, "Message cannot be empty");
        }

        // The limit counts the raw Text, whitespace included, so 4001 spaces plus one attachment
        // still fail here.
        if (chatMessage.Text.Length > 4000)
        {
            return new APIResultModel(false, "Message must be at most 4000 characters");
        }

        return new APIResultModel(true, "Message is valid");
    }

    /// <summary>
    /// Requires an address that passes the shared email rule, then a Name that passes the
    /// 256-character display-text check.
    /// </summary>
    public static APIResultModel ValidateSupportChatContactEmail(SupportChatContactEmailModel contactEmail)
    {
        if (contactEmail == null)
        {
            return new APIResultModel(false, "Contact email cannot be null");
        }

        if (!IsSupportChatEmailAddress(contactEmail.Email))
        {
            return new APIResultModel(false, "Please enter a valid email address");
        }

        if (!FormatCheckerService.IsDisplayTextWithinLength(contactEmail.Name, 256))
        {
            return new APIResultModel(false, SupportChatContactNameMessage);
        }

        return new APIResultModel(true, "Contact email is valid");
    }

    public static APIResultModel ValidateSupportChatTranscriptEmail(SupportChatTranscriptEmailModel transcriptEmail)
    {
        // The transcript address is optional: a null model, or an Email that is null, empty or
        // whitespace-only, counts as valid, and only a supplied address is format-checked.
        if (transcriptEmail == null || string.IsNullOrWhiteSpace(transcriptEmail.Email))
        {
            return new APIResultModel(true, "Transcript email is valid");
        }

        if (!IsSupportChatEmailAddress(transcriptEmail.Email))
        {
            return new APIResultModel(false, "Please enter a valid email address");
        }

        return new APIResultModel(true, "Transcript email is valid");
    }

    /// <summary>
    /// Rating must be 1 to 5 inclusive, and Comment may be null, in which case it is measured as
    /// empty. IssueSolved must hold a value, and false is accepted as well as true.
    /// </summary>
    public static APIResultModel ValidateSupportChatRating(SupportChatRatingModel chatRating)
    {
        if (chatRating == null)
        {
            return new APIResultModel(false, "Rating cannot be null");
        }

        if (chatRating.Rating is < 1 or > 5)
        {
            return new APIResultModel(false, "Rating must be between 1 and 5");
        }

        if ((chatRating.Comment ?? string.Empty).Length > MaximumSupportChatRatingCommentLength)
        {
            return new APIResultModel(false, $"Comment must be at most {MaximumSupportChatRatingCommentLength} characters");
        }

        if (!chatRating.IssueSolved.HasValue)
        {
            return new APIResultModel(false, "Please tell us whether your issue was solved");
        }

        return new APIResultModel(true, "Rating is valid");
    }

    /// <summary>
    /// Checks an unauthenticated chat start: a non-blank bot token within the length limit, a named
    /// Product value, then an optional page URL and locale.
    /// </summary>
    public static APIResultModel ValidateSupportChatAnonymousStart(SupportChatAnonymousStartModel? anonymousStart)
    {
        if (anonymousStart == null)
        {
            return new APIResultModel(false, SupportChatStartRequestNullMessage);
        }

        if (string.IsNullOrWhiteSpace(anonymousStart.BotProtectionToken) ||
            anonymousStart.BotProtectionToken.Length > MaximumSupportChatBotProtectionTokenLength)
        {
            return new APIResultModel(false, $"Bot protection token must be 1 to {MaximumSupportChatBotProtectionTokenLength} characters");
        }

        // Enum.IsDefined rejects numbers cast to the enum type that match no named member, such as
        // a raw integer sent by a client.
        if (!Enum.IsDefined(anonymousStart.Product))
        {
            return new APIResultModel(false, SupportChatUnknownProductMessage);
        }

        if (!IsSupportChatPageUrl(anonymousStart.PageUrl))
        {
            return new APIResultModel(false, SupportChatPageUrlMessage);
        }

        if (!IsSupportChatLocale(anonymousStart.Locale))
        {
            return new APIResultModel(false, SupportChatLocaleMessage);
        }

        return new APIResultModel(true, SupportChatStartRequestValidMessage);
    }

    /// <summary>
    /// Cheap character tests run before any parsing and reject length over 2048, any whitespace,
    /// unprintable characters, and any '?' or '#'. A URL ending in "?x=1" therefore fails on the
    /// '?' alone.
    /// </summary>
    private static bool IsSupportChatPageUrl(string? pageUrl)
    {
        // Null or empty means no page URL was sent. Whitespace-only text is not empty, so it fails
        // the whitespace test below instead.
        if (string.IsNullOrEmpty(pageUrl))
        {
            return true;
        }

        if (pageUrl.Length > 2048 ||
            pageUrl.Any(char.IsWhiteSpace) ||
            FormatCheckerService.HasUnprintableCharacters(pageUrl) ||
            pageUrl.Contains('?') ||
            pageUrl.Contains('#'))
        {
            return false;
        }

        return FormatCheckerService.IsHttpsUrlWithoutUserInfo(pageUrl);
    }

    /// <summary>
    /// Locale is optional. A non-empty value must fit the length limit and match the locale
    /// pattern, and the length test comes first, so the regex never runs on overlong input.
    /// </summary>
    private static bool IsSupportChatLocale(string? locale)
    {
        if (string.IsNullOrEmpty(locale))
        {
            return true;
        }

        return locale.Length <= MaximumSupportChatLocaleLength &&
            SupportChatLocaleRegex().IsMatch(locale);
    }

    /// <summary>
    /// Public name for the address rule the chat validators use; it also serves as the method group
    /// passed to All for the To and CC lists.
    /// </summary>
    public static bool IsSupportCustomerEmailAddress(string? emailAddress)
    {
        return IsSupportChatEmailAddress(emailAddress);
    }

    /// <summary>
    /// Checks in order the tool name, the To list, the CC list, the subject and the HTML body,
    /// returning at the first failure.
    /// </summary>
    public static APIResultModel ValidateSupportCustomerEmailRequest(SupportCustomerEmailRequestModel emailRequest)
    {
        if (emailRequest == null)
        {
            return new APIResultModel(false, SupportCustomerEmailRequestNullMessage);
        }

        if (string.IsNullOrWhiteSpace(emailRequest.ToolName) ||
            !FormatCheckerService.IsDisplayTextWithinLength(emailRequest.ToolName, 100))
        {
            return new APIResultModel(false, SupportCustomerEmailToolNameMessage);
        }

        if (emailRequest.ToAddresses == null ||
            emailRequest.ToAddresses.Count == 0 ||
            emailRequest.ToAddresses.Count > MaximumSupportCustomerEmailToAddresses ||
            !emailRequest.ToAddresses.All(IsSupportCustomerEmailAddress))
        {
            return new APIResultModel(false, SupportCustomerEmailToAddressesMessage);
        }

        // The CC list must be present but may be empty; it may hold at most one address, which
        // must pass the same rule as the To addresses.
        if (emailRequest.CcAddresses == null ||
            emailRequest.CcAddresses.Count > 1 ||
            !emailRequest.CcAddresses.All(IsSupportCustomerEmailAddress))
        {
            return new APIResultModel(false, SupportCustomerEmailCcAddressesMessage);
        }

        if (string.IsNullOrWhiteSpace(emailRequest.Subject) ||
            !FormatCheckerService.IsDisplayTextWithinLength(emailRequest.Subject, 256))
        {
            return new APIResultModel(false, SupportCustomerEmailSubjectMessage);
        }

        // Only blankness and length are checked; the HTML content itself is not parsed here.
        if (string.IsNullOrWhiteSpace(emailRequest.HtmlBody) ||
            emailRequest.HtmlBody.Length > MaximumSupportCustomerEmailHtmlBodyLength)
        {
            return new APIResultModel(false, SupportCustomerEmailHtmlBodyMessage);
        }

        return new APIResultModel(true, "The email request is valid");
    }

    /// <summary>
    /// The format check runs first and &amp;&amp; short-circuits, so Length is read only for a
    /// value that check accepted. The 256 limit is the one stated in
    /// SupportContactEmailTooLongMessage.
    /// </summary>
    public static bool IsSupportChatEmailAddress(string? emailAddress)
    {
        return FormatCheckerService.IsPlainEmailAddress(emailAddress) &&
            emailAddress!.Length <= 256;
    }
}
