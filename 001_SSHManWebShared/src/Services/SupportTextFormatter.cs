/*
 * Cleans and structures chat assistant replies for display. Normalize strips footnote definitions,
 * emphasis markers, non-HTTPS link targets and spare blank lines, and RemoveDraftWrapper peels a
 * preface and separator lines off a wrapped draft. Tokenize splits text into plain segments and
 * HTTPS link segments, and GetMarkdownBlocks regroups those segments line by line into headings,
 * lists, separators and paragraphs with bold parts. ExtractSourceLinks reads HTTPS footnote
 * definitions, HasLinkWithoutLinkText flags links shown without descriptive text, and
 * RemoveLinksOutside with IsHttpsUrlOnAllowedDomain drops HTTPS targets outside a domain list. The
 * methods share only the constants and the source-generated regexes, each of which has a
 * one-second match timeout that raises RegexMatchTimeoutException instead of running on.
 */
using System.Text;
using System.Text.RegularExpressions;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static partial class SupportTextFormatter
{
    private const string UrlCharacterClass = "[^\\s<>\"'`\\[\\]{}|\\\\^“”]";
    /// <summary>
    /// RemoveDraftWrapper calls RemoveOneDraftWrapper at most this many times, so wrappers nested
    /// more deeply than five levels are left partly in place.
    /// </summary>
    private const int MaximumDraftWrapperPasses = 5;
    /// <summary>
    /// Text above the first separator that is longer than this is kept as reply content, even when
    /// it matches DraftPrefaceLineRegex.
    /// </summary>
    private const int MaximumDraftPrefaceLength = 200;
    /// <summary>
    /// A trailing note after the last separator that is longer than this is kept as part of the
    /// reply.
    /// </summary>
    private const int MaximumDraftNoteLength = 400;
    /// <summary>
    /// "\r\n" comes before "\n" because String.Split uses the earlier separator when two match at
    /// the same position, so a CRLF counts as one break and leaves no stray '\r'.
    /// </summary>
    private static readonly string[] LineBreaks = ["\r\n", "\n"];
    /// <summary>
    /// RemoveUrlsOutside uses these to find where a URL's whitespace-delimited token ends, and the
    /// list includes the non-breaking space.
    /// </summary>
    private static readonly char[] WhiteSpaceCharacters = [' ', '\t', '\r', '\n', '\u00A0'];

    [GeneratedRegex(@"^[ \t]*\[([0-9]+)\]:[ \t]*(\S+)(?:[ \t]+""([^""\r\n]*)"")?[ \t]*(?:\r?\n|$)", RegexOptions.CultureInvariant | RegexOptions.Multiline, 1000)]
    private static partial Regex FootnoteDefinitionRegex();

    [GeneratedRegex(@"\[([^\[\]\r\n]{0,1000})\]\(((?:[^()\s]|\([^()\s]*\)){0,2048})(?:[ \t]+""[^""\r\n]*"")?\)", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex MarkdownLinkRegex();

    /// <summary>
    /// Matches **text** or __text__ on one line, 1 to 500 characters, not starting or ending with a
    /// space and not attached to word characters. Group 1 or group 2 holds the inner text, so
    /// snake__case__name is left untouched.
    /// </summary>
    [GeneratedRegex(@"(?<![A-Za-z0-9_*])\*\*(?=\S)([^*\r\n]{1,500}?)(?<=\S)\*\*(?![A-Za-z0-9_*])|(?<![A-Za-z0-9_])__(?=\S)([^_\r\n]{1,500}?)(?<=\S)__(?![A-Za-z0-9_])", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex EmphasisRegex();

    [GeneratedRegex(@"(?<![a-z0-9+.\-])(?:(?!https://)[a-z0-9+.\-]+://[^\s\[\]]*|(?:javascript|data|vbscript|file|cite):[^\s\[\]]+)", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase, 1000)]
    private static partial Regex NonHttpsUrlRegex();

    /// <summary>
    /// The address runs until whitespace, quotes, backticks, brackets, braces, pipes, backslashes
    /// or carets. Parentheses and trailing punctuation are included, and TrimTrailingPunctuation
    /// removes them afterwards.
    /// </summary>
    [GeneratedRegex(@"https://[^\s<>""'`\[\]{}|\\^“”]+", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase, 1000)]
    private static partial Regex HttpsUrlRegex();

    [GeneratedRegex(@"(?:[a-z][a-z0-9+.\-]{0,31}://|www\.)[^\s<>""'`\[\]{}|\\^“”]+", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase, 1000)]
    private static partial Regex AnyUrlRegex();

    /// <summary>
    /// Backtick, straight-quote and curly-quote spans of up to 2048 characters on one line. These
    /// spans are kept as plain text, so an address quoted in them does not become a link.
    /// </summary>
    [GeneratedRegex(@"`[^`\r\n]{1,2048}`|""[^""\r\n]{1,2048}""|“[^”\r\n]{1,2048}”", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex QuotedTextRegex();

    /// <summary>
    /// Tested against one draft line at a time. The line must consist of three or more of the same
    /// character (-, * or _), with optional spaces or tabs around it.
    /// </summary>
    [GeneratedRegex(@"^[ \t]*(?:-{3,}|\*{3,}|_{3,})[ \t]*$", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex SeparatorLineRegex();

    /// <summary>
    /// Without Multiline, the whole preface string must match and end in a colon. Examples are
    /// "Sure, here's a suggested draft reply:" and "Proposed response for the customer:". An
    /// optional qualifier clause of up to 80 characters, without a colon or line break, may come
    /// before the colon.
    /// </summary>
    [GeneratedRegex(@"^\s*(?:(?:sure|of course|certainly|ok|okay)[!,.]?\s+)?(?:(?:here(?:'|\u2019)?s|here is|below is|this is)\s+(?:(?:a|an|the|my|your)\s+)?)?(?:(?:(?:suggested|possible|proposed|quick|short|revised)\s+)?draft(?:\s+(?:reply|response|answer|message|email))?|(?:suggested|proposed)\s+(?:reply|response|answer|message|email))(?:\s+(?:for|to|you|based|that|which|from)\b[^\n:]{0,80})?\s*:\s*$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase, 1000)]
    private static partial Regex DraftPrefaceLineRegex();

    /// <summary>
    /// Multiline makes a note count as signed off when any of its lines is only a closing word such
    /// as "Thanks," or "Kind regards". The same happens when a fixed signature phrase appears
    /// anywhere in it.
    /// </summary>
    [GeneratedRegex(@"^\s*(?:best|best regards|regards|kind regards|thanks|thank you|cheers|sincerely)[,!.]?\s*$|cyretro support", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline, 1000)]
    private static partial Regex SignOffRegex();

    [GeneratedRegex(@"(?:(?:https?|ftp)://|www\.)[^/?#@\s]{0,2048}@", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase, 1000)]
    private static partial Regex LinkedAddressWithUserInfoRegex();

    /// <summary>
    /// The whole label must be Latin, Greek or Cyrillic letters, digits, spaces or the listed
    /// punctuation. The lookahead admits characters from those blocks only when they are letters,
    /// and any other script makes the label count as not plain.
    /// </summary>
    [GeneratedRegex(@"^(?:(?=\p{L})[\p{IsBasicLatin}\p{IsLatin-1Supplement}\p{IsLatinExtended-A}\p{IsLatinExtended-B}\p{IsLatinExtendedAdditional}\p{IsGreekandCoptic}\p{IsCyrillic}]|[0-9 \-'""\u2010\u2011\u2013\u2014\u2018\u2019\u201C\u201D,()&+!?:;#./%$\u20AC\u00A3\u00B0\u00AE\u00A9*_=~])+$", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex PlainLinkTextRegex();

    /// <summary>
    /// Detects address-like text: a dot between text and a letter, "//", ":/", a name with a 2 to 5
    /// digit port, "::", hex groups joined by four or more colons, or a dotted quad. For example,
    /// "example.com" matches the first alternative, while "Version 2.0" matches none.
    /// </summary>
    [GeneratedRegex(@"\S\.\p{L}|\p{L}[0-9]*\.[0-9]*\p{L}|\p{L}\.[0-9]|//|:/|\p{L}[\p{L}0-9\-]*:[0-9]{2,5}(?![0-9])|::|(?<![0-9A-Fa-f])[0-9A-Fa-f]{1,4}(?::[0-9A-Fa-f]{1,4}){3,}|(?<![0-9])[0-9]{1,3}(?:\.[0-9]{1,3}){3}(?![0-9])", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex AddressShapeRegex();

    /// <summary>
    /// Like SeparatorLineRegex, but allows up to three leading whitespace characters and any
    /// trailing whitespace. GetMarkdownBlocks applies it to a line's only text segment.
    /// </summary>
    [GeneratedRegex(@"^\s{0,3}(?:-{3,}|\*{3,}|_{3,})\s*$", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex MarkdownSeparatorLineRegex();

    /// <summary>
    /// One to six '#' followed by whitespace, so "#tag" is not a heading. The match length is cut
    /// from the heading text.
    /// </summary>
    [GeneratedRegex(@"^\s{0,3}#{1,6}\s+", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex MarkdownHeadingMarkerRegex();

    /// <summary>
    /// "**bold** text" is not a bullet, because the first '*' is followed by another '*' and not by
    /// whitespace.
    /// </summary>
    [GeneratedRegex(@"^\s{0,6}[-*•]\s+", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex MarkdownBulletMarkerRegex();

    /// <summary>
    /// Group 1 allows at most three digits, so the int.Parse of the start number in
    /// GetMarkdownBlocks cannot overflow.
    /// </summary>
    [GeneratedRegex(@"^\s{0,6}([0-9]{1,3})[.)]\s+", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex MarkdownNumberMarkerRegex();

    /// <summary>
    /// Matches ** around 1 to 500 characters with no '*' or newline, where the first and last inner
    /// characters are not spaces. The optional group lets a single character such as **a** match.
    /// </summary>
    [GeneratedRegex(@"\*\*[^*\s](?:[^*\n]{0,498}[^*\s])?\*\*", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex MarkdownBoldRegex();

    /// <summary>
    /// Removes spaces and tabs before a line break and keeps the break itself, which group 1
    /// captures.
    /// </summary>
    [GeneratedRegex(@"[ \t]+(\r?\n)", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex TrailingSpacesRegex();

    /// <summary>
    /// Three or more breaks become two copies of the last captured break, which is a single blank
    /// line.
    /// </summary>
    [GeneratedRegex(@"(\r?\n){3,}", RegexOptions.CultureInvariant, 1000)]
    private static partial Regex ExtraBlankLinesRegex();

    /// <summary>
    /// Keeps an assistant reply readable, because plain safety filters reduce
    /// Markdown to an unnecessary list of pasted web addresses.
    /// </summary>
    public static string Normalize(string botText)
        => Normalize(botText, keepsLinkText: false);

    /// <summary>
    /// The order matters. Footnote definitions go first, so their addresses never reach link
    /// handling. Emphasis is unwrapped before link parsing, so a bold label comes out plain.
    /// Markdown links are then reduced, leftover non-HTTPS addresses are removed, and whitespace is
    /// tidied. With keepsLinkText, a link with an accepted target keeps its Markdown form for later
    /// tokenising.
    /// </summary>
    public static string Normalize(string botText, bool keepsLinkText)
    {
        // Null or empty input returns an empty string, so callers never receive null.
        if (string.IsNullOrEmpty(botText))
        {
            return string.Empty;
        }

        string visibleText = FootnoteDefinitionRegex().Replace(botText, string.Empty);
        string plainEmphasisText = EmphasisRegex().Replace(
            visibleText,
            emphasis => emphasis.Groups[1].Success ? emphasis.Groups[1].Value : emphasis.Groups[2].Value);
        string safeLinkText = MarkdownLinkRegex().Replace(plainEmphasisText, markdownLink =>
        {
            string linkText = markdownLink.Groups[1].Value;
            string linkAddress = markdownLink.Groups[2].Value;
            // A target rejected by FormatCheckerService.IsHttpsUrlWithoutUserInfo is dropped and
            // only the label stays, so [Help](javascript:run()) becomes "Help".
            if (!FormatCheckerService.IsHttpsUrlWithoutUserInfo(linkAddress))
            {
                return linkText;
            }

            if (linkText.Length == 0 || linkText == linkAddress)
            {
                return linkAddress;
            }

            return keepsLinkText ? $"[{linkText}]({linkAddress})" : $"{linkText} ({linkAddress})";
        });
        string pasteableUrlText = NonHttpsUrlRegex().Replace(safeLinkText, KeepOnlyTrailingPunctuation);
        string normalizedLineEndings = TrailingSpacesRegex().Replace(pasteableUrlText, "$1");
        // Trim removes leading and trailing whitespace left behind by the removed footnote lines
        // and links.
        return ExtraBlankLinesRegex().Replace(normalizedLineEndings, "$1$1").Trim();
    }

    /// <summary>
    /// Returns only the text a user may paste when a model wrongly writes its
    /// whole reply between draft-reply separator lines. Normal replies pass
    /// through unchanged so ordinary Markdown remains intact.
    /// </summary>
    public static string RemoveDraftWrapper(string draftText)
    {
        // The first pass always runs, and later passes stop as soon as one returns unchanged text.
        // A draft wrapped twice is unwrapped in two passes, and the third pass, finding nothing to
        // change, ends the loop. Null or whitespace input returns an empty string.
        string withoutWrapper = RemoveOneDraftWrapper(draftText);
        for (int pass = 1; pass < MaximumDraftWrapperPasses; pass++)
        {
            string removedAnotherWrapper = RemoveOneDraftWrapper(withoutWrapper);
            if (removedAnotherWrapper == withoutWrapper)
            {
                break;
            }

            withoutWrapper = removedAnotherWrapper;
        }

        return withoutWrapper;
    }

    private static string RemoveOneDraftWrapper(string draftText)
    {
        // Because every return path trims, whitespace-only differences can make the first pass
        // look like a change.
        if (string.IsNullOrWhiteSpace(draftText))
        {
            return string.Empty;
        }

        // Line endings are unified to "\n", so separator matching never sees a trailing '\r' and
        // the join below produces "\n" only.
        List<string> lines = draftText.ReplaceLineEndings("\n").Split('\n').ToList();
        // The first separator line marks the end of a possible preface.
        int wrapperEnd = lines.FindIndex(IsSeparatorLine);
        if (wrapperEnd >= 0)
        {
            // When the reply starts with a separator, the preface is empty and does not match
            // DraftPrefaceLineRegex, so nothing is removed.
            string preface = string.Join('\n', lines.Take(wrapperEnd)).Trim();
            bool removedPreface = preface.Length <= MaximumDraftPrefaceLength
                                  && DraftPrefaceLineRegex().IsMatch(preface);
            if (removedPreface)
            {
                // Removes the preface together with the opening separator.
                lines.RemoveRange(0, wrapperEnd + 1);
            }

            // The closing separator is looked for only after a preface was removed. Using the last
            // separator keeps separators inside the draft body.
            int noteStart = removedPreface ? lines.FindLastIndex(IsSeparatorLine) : -1;
            if (noteStart >= 0)
            {
                string note = string.Join('\n', lines.Skip(noteStart + 1)).Trim();
                // A short note without a sign-off is dropped together with the closing separator.
                // A note with a sign-off is treated as the reply's own ending and kept. For
                // example, "Draft reply:\n---\nHello\n---\nLet me know if you want changes."
                // yields "Hello", while an empty note after a final separator is also dropped.
                if (note.Length <= MaximumDraftNoteLength && !SignOffRegex().IsMatch(note))
                {
                    lines.RemoveRange(noteStart, lines.Count - noteStart);
                }
            }
        }
        else if (lines.Count > 1
                 && DraftPrefaceLineRegex().IsMatch(lines[0])
                 && lines[0].Length <= MaximumDraftPrefaceLength)
        {
            // With no separator, only a first-line preface is dropped, and only when more lines
            // follow, so a one-line reply matching the pattern is not emptied.
            lines.RemoveAt(0);
        }

        return string.Join('\n', lines).Trim();
    }

    /// <summary>
    /// Used as the predicate for FindIndex and FindLastIndex in RemoveOneDraftWrapper.
    /// </summary>
    private static bool IsSeparatorLine(string draftLine)
        => SeparatorLineRegex().IsMatch(draftLine);

    /// <summary>
    /// Keeps the HTTPS links supplied in the local reference notes so a
    /// restored chat can show them without re-reading those notes.
    /// </summary>
    public static List<SupportChatSourceLinkModel> ExtractSourceLinks(string botText)
    {
        // Empty or null input returns an empty list, never null.
        var sourceLinks = new List<SupportChatSourceLinkModel>();
        if (string.IsNullOrEmpty(botText))
        {
            return sourceLinks;
        }

        // Definitions are read in text order and duplicates are kept. Non-HTTPS or user-info
        // addresses are skipped.
        foreach (Match footnote in FootnoteDefinitionRegex().Matches(botText))
        {
            string address = footnote.Groups[2].Value;
            if (FormatCheckerService.IsHttpsUrlWithoutUserInfo(address))
            {
                string linkedTitle = footnote.Groups[3].Success ? footnote.Groups[3].Value.Trim() : string.Empty;
                sourceLinks.Add(new SupportChatSourceLinkModel(
                    linkedTitle.Length == 0 ? address : linkedTitle,
                    address));
            }
        }

        return sourceLinks;
    }

    /// <summary>
    /// Splits only safe HTTPS links into clickable segments and keeps every
    /// other sequence of characters unchanged for text-only rendering.
    /// </summary>
    public static List<SupportTextSegmentModel> Tokenize(string text)
        => Tokenize(text, allowsLinkText: false);

    public static List<SupportTextSegmentModel> Tokenize(string text, bool allowsLinkText)
    {
        var segments = new List<SupportTextSegmentModel>();
        if (string.IsNullOrEmpty(text))
        {
            return segments;
        }

        if (!allowsLinkText)
        {
            AddTextAndBareLinkSegments(segments, text);
            return segments;
        }

        int nextUnprocessedCharacter = 0;
        foreach (Match markdownLink in MarkdownLinkRegex().Matches(text))
        {
            string label = markdownLink.Groups[1].Value.Trim();
            string url = markdownLink.Groups[2].Value;
            // Skipped links are not consumed, so their characters fall into the next gap and are
            // scanned there for quotes and bare addresses.
            if (label.Length == 0 || !FormatCheckerService.IsHttpsUrlWithoutUserInfo(url))
            {
                continue;
            }

            // Gap text goes through quote handling, so quoted addresses stay plain. The
            // allowsLinkText false path has no such step.
            AddQuotedTextAndBareLinkSegments(
                segments,
                text[nextUnprocessedCharacter..markdownLink.Index]);
            segments.Add(new SupportTextSegmentModel(isLink: true, label, url));
            // The link's title is not carried over, and its label was trimmed above.
            nextUnprocessedCharacter = markdownLink.Index + markdownLink.Length;
        }

        AddQuotedTextAndBareLinkSegments(
            segments,
            text[nextUnprocessedCharacter..]);

        return segments;
    }

    /// <summary>
    /// Groups the safe segments into simple Markdown blocks so source links
    /// stay inline inside their list item or paragraph. Unsupported Markdown
    /// remains ordinary text.
    /// </summary>
    public static List<SupportTextBlockModel> GetMarkdownBlocks(
        string text,
        bool allowsLinkText)
    {
        var blocks = new List<SupportTextBlockModel>();
        // At most one of these two is non-null at any time. A line joins only the open block, and
        // every other block kind closes both.
        SupportTextBlockModel? currentParagraph = null;
        SupportTextBlockModel? currentList = null;

        foreach (List<SupportTextSegmentModel> lineSegments in SplitSegmentsIntoLines(
                     Tokenize(text, allowsLinkText)))
        {
            // A blank line closes the open paragraph or list, so the next text line starts a new
            // block.
            if (IsBlankLine(lineSegments))
            {
                currentParagraph = null;
                currentList = null;
                continue;
            }

            // A line that starts with a link has no marker text, so it always becomes paragraph
            // text.
            string firstSegmentText = lineSegments[0].IsLink ? string.Empty : lineSegments[0].Text;
            // A separator is recognised only when it is the line's single text segment.
            if (lineSegments.Count == 1 && MarkdownSeparatorLineRegex().IsMatch(firstSegmentText))
            {
                currentParagraph = null;
                currentList = null;
                blocks.Add(new SupportTextBlockModel(SupportTextBlockKind.Separator));
                continue;
            }

            Match headingMarker = MarkdownHeadingMarkerRegex().Match(firstSegmentText);
            if (headingMarker.Success)
            {
                currentParagraph = null;
                currentList = null;
                var heading = new SupportTextBlockModel(SupportTextBlockKind.Heading);
                // Only the marker characters are cut from the first segment. Later segments and
                // links stay as they are.
                heading.Lines.Add(CreateTextParts(lineSegments, headingMarker.Length));
                blocks.Add(heading);
                continue;
            }

            Match bulletMarker = MarkdownBulletMarkerRegex().Match(firstSegmentText);
            Match numberMarker = MarkdownNumberMarkerRegex().Match(firstSegmentText);
            if (bulletMarker.Success || numberMarker.Success)
            {
                currentParagraph = null;
                SupportTextBlockKind listKind = bulletMarker.Success
                    ? SupportTextBlockKind.BulletList
                    : SupportTextBlockKind.NumberedList;
                int markerLength = bulletMarker.Success
                    ? bulletMarker.Length
                    : numberMarker.Length;
                // Consecutive items of the same kind share one list. A kind switch, or any closed
                // block before it, starts a new list, whose start number comes from its first item
                // only. So "3. a\n7. b" gives one list that starts at 3 and has two items.
                if (currentList is null || currentList.Kind != listKind)
                {
                    int startNumber = 1;
                    if (!bulletMarker.Success)
                    {
                        startNumber = int.Parse(
                            numberMarker.Groups[1].Value,
                            System.Globalization.CultureInfo.InvariantCulture);
                    }

                    currentList = new SupportTextBlockModel(listKind, startNumber);
                    blocks.Add(currentList);
                }

                currentList.Lines.Add(CreateTextParts(lineSegments, markerLength));
                continue;
            }

            // A plain text line ends any open list, and consecutive plain lines share one
            // paragraph.
            currentList = null;
            if (currentParagraph is null)
            {
                currentParagraph = new SupportTextBlockModel(SupportTextBlockKind.Paragraph);
                blocks.Add(currentParagraph);
            }

            currentParagraph.Lines.Add(CreateTextParts(lineSegments, markerLength: 0));
        }

        return blocks;
    }

    private static List<List<SupportTextSegmentModel>> SplitSegmentsIntoLines(
        List<SupportTextSegmentModel> segments)
    {
        // Starts with one empty line so the first segment always has a target.
        var lines = new List<List<SupportTextSegmentModel>> { new() };
        foreach (SupportTextSegmentModel segment in segments)
        {
            if (segment.Text.Length == 0)
            {
                continue;
            }

            if (segment.IsLink)
            {
                // Link text and its address are generated in one place and
                // cannot span lines, so a line break elsewhere stays intact.
                lines[^1].Add(segment);
                continue;
            }

            // Split keeps empty entries, so "a\n\nb" produces an empty line between "a" and "b".
            // Each break opens a new line, and empty pieces are not stored.
            string[] physicalLines = segment.Text.Split(LineBreaks, StringSplitOptions.None);
            for (int lineIndex = 0; lineIndex < physicalLines.Length; lineIndex++)
            {
                if (lineIndex > 0)
                {
                    lines.Add(new List<SupportTextSegmentModel>());
                }

                if (physicalLines[lineIndex].Length > 0)
                {
                    lines[^1].Add(new SupportTextSegmentModel(
                        isLink: false,
                        physicalLines[lineIndex],
                        string.Empty));
                }
            }
        }

        return lines;
    }

    /// <summary>
    /// An empty line list counts as blank, because All returns true on an empty sequence.
    /// Whitespace-only text counts as blank too, but any link makes the line non-blank.
    /// </summary>
    private static bool IsBlankLine(List<SupportTextSegmentModel> lineSegments)
        => lineSegments.All(segment => !segment.IsLink && string.IsNullOrWhiteSpace(segment.Text));

    /// <summary>
    /// The marker length is cut only from the first segment. A non-zero length arises only when
    /// that segment is text, because markers are matched against it.
    /// </summary>
    private static List<SupportTextPartModel> CreateTextParts(
        List<SupportTextSegmentModel> lineSegments,
        int markerLength)
    {
        var textParts = new List<SupportTextPartModel>();
        for (int segmentIndex = 0; segmentIndex < lineSegments.Count; segmentIndex++)
        {
            SupportTextSegmentModel segment = lineSegments[segmentIndex];
            if (segment.IsLink)
            {
                textParts.Add(new SupportTextPartModel(segment, isBold: false));
                continue;
            }

            string segmentText = segmentIndex == 0
                ? segment.Text[markerLength..]
                : segment.Text;
            // Bold detection works within each text segment, so bold markers split across a link
            // never pair up.
            AddBoldAndPlainTextParts(textParts, segmentText);
        }

        return textParts;
    }

    private static void AddBoldAndPlainTextParts(
        List<SupportTextPartModel> textParts,
        string segmentText)
    {
        int nextUnprocessedCharacter = 0;
        foreach (Match boldText in MarkdownBoldRegex().Matches(segmentText))
        {
            // Text between the previous bold span and this one is added as a plain part.
            AddPlainTextPart(textParts, segmentText[nextUnprocessedCharacter..boldText.Index]);
            // [2..^2] strips the surrounding asterisks and keeps the inner text.
            textParts.Add(new SupportTextPartModel(
                new SupportTextSegmentModel(
                    isLink: false,
                    boldText.Value[2..^2],
                    string.Empty),
                isBold: true));
            nextUnprocessedCharacter = boldText.Index + boldText.Length;
        }

        AddPlainTextPart(textParts, segmentText[nextUnprocessedCharacter..]);
    }

    private static void AddPlainTextPart(
        List<SupportTextPartModel> textParts,
        string plainText)
    {
        // Empty gaps produce no parts, for example before a bold span that starts the text.
        if (plainText.Length > 0)
        {
            textParts.Add(new SupportTextPartModel(
                new SupportTextSegmentModel(isLink: false, plainText, string.Empty),
                isBold: false));
        }
    }

    private static void AddQuotedTextAndBareLinkSegments(
        List<SupportTextSegmentModel> segments,
        string text)
    {
        int nextUnprocessedCharacter = 0;
        foreach (Match quotedText in QuotedTextRegex().Matches(text))
        {
            AddTextAndBareLinkSegments(
                segments,
                text[nextUnprocessedCharacter..quotedText.Index]);
            segments.Add(new SupportTextSegmentModel(isLink: false, quotedText.Value, string.Empty));
            nextUnprocessedCharacter = quotedText.Index + quotedText.Length;
        }

        AddTextAndBareLinkSegments(segments, text[nextUnprocessedCharacter..]);
    }

    /// <summary>
    /// Recognises a reply that shows a link without descriptive link text:
    /// link text that looks like an address or is hidden, an unquoted bare
    /// HTTPS address, or an address disguised with user info or invisible
    /// characters.
    /// </summary>
    public static bool HasLinkWithoutLinkText(string text)
        => Tokenize(text, allowsLinkText: true).Any(segment => segment.IsLink
            ? IsAddressOrHiddenLinkText(segment.Text)
            : HasDisguisedAddress(segment.Text)
                || (!IsQuotedText(segment.Text) && HasHttpsAddress(segment.Text)));

    /// <summary>
    /// Applies to plain segments, including quoted ones, because the quote check in
    /// HasLinkWithoutLinkText guards only HasHttpsAddress. It is true when an address carries user
    /// info, or when any URL contains a hidden character or a blank-looking filler rune.
    /// </summary>
    private static bool HasDisguisedAddress(string segmentText)
        => LinkedAddressWithUserInfoRegex().IsMatch(segmentText)
           || AnyUrlRegex().Matches(segmentText).Any(
               address => HasHiddenCharacter(address.Value)
                          || address.Value.EnumerateRunes().Any(IsBlankLookingRune));

    /// <summary>
    /// Trailing punctuation is trimmed before parsing, and the address must parse as absolute. Its
    /// host must also contain at least one letter or digit to count.
    /// </summary>
    private static bool HasHttpsAddress(string segmentText)
        => HttpsUrlRegex().Matches(segmentText).Any(httpsUrl =>
            Uri.TryCreate(
                TrimTrailingPunctuation(httpsUrl.Value),
                UriKind.Absolute,
                out Uri? parsedUrl)
            && parsedUrl.Host.Any(char.IsLetterOrDigit));

    private static bool IsQuotedText(string segmentText)
    {
        Match quotedText = QuotedTextRegex().Match(segmentText);
        // True only when the whole segment is one quoted span, which is the shape
        // AddQuotedTextAndBareLinkSegments emits for quoted text.
        return quotedText.Success && quotedText.Length == segmentText.Length;
    }

    private static bool IsAddressOrHiddenLinkText(string linkText)
    {
        // The lone-surrogate check runs first, because string.Normalize throws ArgumentException
        // on invalid UTF-16. Labels with hidden characters, no visible rune, or tabs and other
        // non-plain spaces count as hidden.
        if (HasLoneSurrogate(linkText)
            || HasHiddenCharacter(linkText)
            || !linkText.EnumerateRunes().Any(IsVisibleRune)
            || linkText.Any(IsSpaceOtherThanPlainSpace))
        {
            return true;
        }

        // NFKC folds compatibility forms such as fullwidth letters and the fullwidth full stop to
        // ASCII before the shape checks, so a fullwidth "example.com" is still caught.
        string plainText = linkText.Normalize(NormalizationForm.FormKC);
        return !PlainLinkTextRegex().IsMatch(plainText)
               || AddressShapeRegex().IsMatch(plainText);
    }

    /// <summary>
    /// Tabs, line breaks and the non-breaking space count; the ordinary space does not.
    /// </summary>
    private static bool IsSpaceOtherThanPlainSpace(char character)
        => character != ' ' && char.IsWhiteSpace(character);

    private static bool HasLoneSurrogate(string text)
    {
        // A valid high and low pair is skipped as one unit. Any other surrogate, such as a lone
        // low surrogate or a high surrogate at the end, returns true.
        for (int character = 0; character < text.Length; character++)
        {
            if (char.IsHighSurrogate(text[character])
                && character + 1 < text.Length
                && char.IsLowSurrogate(text[character + 1]))
            {
                character++;
            }
            else if (char.IsSurrogate(text[character]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Control runes include tabs and line breaks. Format runes cover zero-width and directional
    /// marks, and private-use and unassigned runes also count as hidden.
    /// </summary>
    private static bool HasHiddenCharacter(string text)
        => text.EnumerateRunes().Any(textRune =>
            System.Text.Rune.GetUnicodeCategory(textRune) switch
            {
                System.Globalization.UnicodeCategory.Control => true,
                System.Globalization.UnicodeCategory.Format => true,
                System.Globalization.UnicodeCategory.Surrogate => true,
                System.Globalization.UnicodeCategory.PrivateUse => true,
                System.Globalization.UnicodeCategory.OtherNotAssigned => true,
                _ => false
            });

    private static bool IsVisibleRune(Rune textRune)
    {
        System.Globalization.UnicodeCategory category = Rune.GetUnicodeCategory(textRune);
        // A label made only of combining marks, whitespace or filler runes has no visible rune and
        // is treated as hidden.
        return !Rune.IsWhiteSpace(textRune)
               && category is not System.Globalization.UnicodeCategory.NonSpacingMark
                   and not System.Globalization.UnicodeCategory.EnclosingMark
               && !IsBlankLookingRune(textRune);
    }

    /// <summary>
    /// These are checked explicitly because their Unicode categories are letters or symbols, so
    /// category tests alone would count them as visible.
    /// </summary>
    private static bool IsBlankLookingRune(Rune textRune)
        => textRune.Value is
            0x115F or 0x1160 // Hangul Jamo fillers occupy no visible letter.
            or 0x2800 // Braille pattern blank.
            or 0x3164 // Hangul filler.
            or 0xFFA0; // Halfwidth hangul filler.

    /// <summary>
    /// Splits bare safe HTTPS addresses into link segments that show the
    /// address itself and keeps the surrounding text as plain segments.
    /// </summary>
    private static void AddTextAndBareLinkSegments(
        List<SupportTextSegmentModel> segments,
        string text)
    {
        // Empty text adds no segment.
        if (text.Length == 0)
        {
            return;
        }

        int nextUnprocessedCharacter = 0;
        foreach (Match httpsUrl in HttpsUrlRegex().Matches(text))
        {
            string address = TrimTrailingPunctuation(httpsUrl.Value);
            // Rejected addresses are skipped without moving the cursor, so they stay inside the
            // surrounding plain text.
            if (!FormatCheckerService.IsHttpsUrlWithoutUserInfo(address))
            {
                continue;
            }

            // This prevents an empty segment when a link starts exactly where the previous one
            // ended.
            if (httpsUrl.Index > nextUnprocessedCharacter)
            {
                segments.Add(new SupportTextSegmentModel(
                    isLink: false,
                    text[nextUnprocessedCharacter..httpsUrl.Index],
                    string.Empty));
            }

            // Text and Url are identical for bare links. RemoveTokenizedLinksOutside relies on
            // this to tell them from labelled links.
            segments.Add(new SupportTextSegmentModel(isLink: true, address, address));
            nextUnprocessedCharacter = httpsUrl.Index + address.Length;
        }

        if (nextUnprocessedCharacter < text.Length)
        {
            segments.Add(new SupportTextSegmentModel(
                isLink: false,
                text[nextUnprocessedCharacter..],
                string.Empty));
        }
    }

    /// <summary>
    /// Removes every HTTPS address whose host is not in or below the supplied
    /// domain list. The returned text keeps the words around those addresses
    /// but no longer contains the rejected link target.
    /// </summary>
    public static string RemoveLinksOutside(
        string text,
        IReadOnlyCollection<string> allowedDomains)
    {
        // A null domain list throws even when the text is empty.
        ArgumentNullException.ThrowIfNull(allowedDomains);
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        string safeText = text;
        string inspectedText;
        // The text is re-tokenised and filtered until a pass returns exactly what it was given.
        do
        {
            inspectedText = safeText;
            safeText = RemoveTokenizedLinksOutside(inspectedText, allowedDomains);
        }
        while (safeText != inspectedText);

        return safeText;
    }

    private static string RemoveTokenizedLinksOutside(
        string text,
        IReadOnlyCollection<string> allowedDomains)
    {
        var safeText = new StringBuilder();
        foreach (SupportTextSegmentModel segment in Tokenize(text, allowsLinkText: true))
        {
            // Bare-address links have Text equal to Url, so only labelled links show link text.
            bool showsLinkText = segment.Text != segment.Url;
            if (!segment.IsLink)
            {
                safeText.Append(RemoveUrlsOutside(segment.Text, allowedDomains));
                continue;
            }

            // A labelled link outside the domains keeps its label, and a bare one disappears
            // entirely.
            if (!IsHttpsUrlOnAllowedDomain(segment.Url, allowedDomains))
            {
                safeText.Append(showsLinkText ? segment.Text : string.Empty);
                continue;
            }

            // An allowed target whose label looks like an address or hides characters loses its
            // target. Only the label survives, after its own URLs are filtered.
            if (showsLinkText && IsAddressOrHiddenLinkText(segment.Text))
            {
                safeText.Append(RemoveUrlsOutside(segment.Text, allowedDomains));
                continue;
            }

            if (showsLinkText)
            {
                // The link is rebuilt as Markdown without any title, so the next pass tokenises it
                // again to the same link.
                safeText.Append('[').Append(segment.Text).Append("](").Append(segment.Url);
                safeText.Append(')');
            }
            else
            {
                safeText.Append(segment.Url);
            }
        }

        return safeText.ToString();
    }

    private static string RemoveUrlsOutside(
        string text,
        IReadOnlyCollection<string> allowedDomains)
        => AnyUrlRegex().Replace(text, urlMatch =>
        {
            string address = TrimTrailingPunctuation(urlMatch.Value);
            string trailingPunctuation = urlMatch.Value[address.Length..];
            int tokenEnd = text.IndexOfAny(WhiteSpaceCharacters, urlMatch.Index);
            string token = tokenEnd >= 0
                ? text[urlMatch.Index..tokenEnd]
                : text[urlMatch.Index..];

            return IsHttpsUrlOnAllowedDomain(address, allowedDomains)
                   && !LinkedAddressWithUserInfoRegex().IsMatch(token)
                ? urlMatch.Value
                : trailingPunctuation;
        });

    /// <summary>
    /// Returns only the trailing punctuation of the match, so the address itself is deleted.
    /// </summary>
    private static string KeepOnlyTrailingPunctuation(Match nonHttpsUrl)
        => nonHttpsUrl.Value[TrimTrailingPunctuation(nonHttpsUrl.Value).Length..];

    /// <summary>
    /// Checks an HTTPS address after request normalisation. IDNA normalisation
    /// rejects characters that can disguise a server name, and the exact host
    /// or a subdomain prevents lookalike names such as "evil-example.com".
    /// </summary>
    public static bool IsHttpsUrlOnAllowedDomain(
        string candidateUrl,
        IReadOnlyCollection<string> allowedDomains)
    {
        // A null domain list throws even for an invalid URL.
        ArgumentNullException.ThrowIfNull(allowedDomains);
        if (!FormatCheckerService.IsHttpsUrlWithoutUserInfo(candidateUrl))
        {
            return false;
        }

        string host;
        try
        {
            // IdnHost gives the host in ASCII form, with punycode for non-ASCII labels. Allowed
            // entries are compared against that form.
            host = new Uri(candidateUrl).IdnHost;
        }
        catch (UriFormatException)
        {
            // The Uri constructor throws UriFormatException on unparsable input, which counts as
            // not allowed.
            return false;
        }

        // Blank entries are ignored, and the others are trimmed and lose a trailing dot. With
        // "example.com", "docs.example.com" matches through the ".example.com" suffix, while
        // "badexample.com" does not.
        return allowedDomains
            .Where(allowedDomain => !string.IsNullOrWhiteSpace(allowedDomain))
            .Select(allowedDomain => allowedDomain.Trim().TrimEnd('.'))
            .Any(allowedDomain =>
                host.Equals(allowedDomain, StringComparison.OrdinalIgnoreCase)
                || host.EndsWith("." + allowedDomain, StringComparison.OrdinalIgnoreCase));
    }

    private static string TrimTrailingPunctuation(string candidateUrl)
    {
        // Parentheses are counted over the whole address, so a ')' is trimmed only while closing
        // ones outnumber opening ones.
        int openingBracketCount = candidateUrl.Count(character => character == '(');
        int closingBracketCount = candidateUrl.Count(character => character == ')');
        int end = candidateUrl.Length;
        while (end > 0)
        {
            char finalCharacter = candidateUrl[end - 1];
            bool isSentencePunctuation = ".,;:!?".Contains(finalCharacter);
            bool isUnbalancedClosingBracket = finalCharacter == ')' && closingBracketCount > openingBracketCount;
            if (!isSentencePunctuation && !isUnbalancedClosingBracket)
            {
                break;
            }

            if (isUnbalancedClosingBracket)
            {
                closingBracketCount--;
            }

            end--;
        }

        return candidateUrl[..end];
    }
}
