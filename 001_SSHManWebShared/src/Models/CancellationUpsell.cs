/*
 * Holds a fixed offer shown during cancellation: its text, an optional link and the reasons that
 * trigger it. Properties are get-only, and the constructor turns null arguments into empty strings
 * or an empty array, so no property is null afterward.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SSHManWeb.Shared.Models {
    public sealed class CancellationUpsell {
        public CancellationUpsell(
            string title,
            string message,
            string linkText,
            string linkUrl,
            IReadOnlyList<string> shownForReasons) {
            Title = title ?? string.Empty;
            Message = message ?? string.Empty;
            LinkText = linkText ?? string.Empty;
            LinkUrl = linkUrl ?? string.Empty;
            ShownForReasons = shownForReasons ?? Array.Empty<string>();
        }
        public string Title { get; }
        public string Message { get; }
        public string LinkText { get; }
        public string LinkUrl { get; }
        public IReadOnlyList<string> ShownForReasons { get; }
        /// <summary>
        /// Both parts must hold non-blank text: LinkText "Upgrade" with LinkUrl "" gives false.
        /// </summary>
        public bool ShowLink => !string.IsNullOrWhiteSpace(this.LinkText)
            && !string.IsNullOrWhiteSpace(this.LinkUrl);
        /// <summary>
        /// A null or blank reason returns false before the list is searched. Matching is ordinal,
        /// so "Price" does not match "price".
        /// </summary>
        public bool IsShownForReason(string cancellationReason) {
            return !string.IsNullOrWhiteSpace(cancellationReason)
                && this.ShownForReasons.Contains(cancellationReason, StringComparer.Ordinal);
        }
    }
}
