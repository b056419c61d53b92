using System.Text.RegularExpressions;

namespace SSHManWeb.Utilities;

public static partial class LlmDraftReplyBlockDetector
{
    // Intro at message start: "Here is a suggested reply for you to review and edit:" plus common variants.
    [GeneratedRegex(
        @"^\s*(?:(?:sure|of course|certainly|ok|okay)[!,.]?\s+)?(?:(?:here(?:'|\u2019)?s|here is|below is|this is)\s+(?:(?:a|an|the|my|your)\s+)?)?(?:(?:(?:suggested|possible|proposed|quick|short|revised)\s+)?draft(?:\s+(?:reply|response|answer|message|email))?|(?:suggested|proposed)\s+(?:reply|response|answer|message|email))(?:\s+(?:for|to|you|based|that|which|from)\b[^\n:]{0,80})?\s*:\s*$",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
        1000)]
    private static partial Regex LeadingDraftOrSuggestedReplyIntroLine();
}
