/*
 * Builds the "Your ticket number is #N." sentence for support receipts and can read it back.
 * AddTicketNumberToConfirmation looks for that sentence in an APIResultModel message. It parses
 * the number and appends the same sentence to a confirmation text.
 */
using System;
using System.Globalization;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services
{
    public static class SupportTicketReceiptService
    {
        private const string TicketNumberSentenceStart = "Your ticket number is #";
        private const int MaximumTicketNumberDigits = 18;

        public static string BuildBillingReceipt(long publicTicketNumber)
        {
            return "Support request received. " + BuildTicketNumberSentence(publicTicketNumber);
        }

        public static string AddTicketNumberToConfirmation(
            string? productConfirmation,
            APIResultModel billingForwardResult)
        {
            // A null or failed result, or a message without a valid ticket number, leaves the
            // confirmation as it is, except that null becomes empty.
            if (billingForwardResult is null ||
                !billingForwardResult.Success ||
                !TryGetTicketNumber(billingForwardResult.Message, out var publicTicketNumber))
            {
                return productConfirmation ?? string.Empty;
            }

            var sentence = BuildTicketNumberSentence(publicTicketNumber);

            if (string.IsNullOrWhiteSpace(productConfirmation))
            {
                return sentence;
            }

            // Trailing whitespace is trimmed so one space separates the texts: "Thanks!  " with
            // ticket 42 gives "Thanks! Your ticket number is #42."
            return productConfirmation.TrimEnd() + " " + sentence;
        }

        private static string BuildTicketNumberSentence(long publicTicketNumber)
        {
            return TicketNumberSentenceStart + publicTicketNumber.ToString(CultureInfo.InvariantCulture) + ".";
        }

        private static bool TryGetTicketNumber(string? billingReceipt, out long publicTicketNumber)
        {
            publicTicketNumber = 0;

            if (string.IsNullOrEmpty(billingReceipt)) return false;

            // When the message contains the sentence more than once, the last occurrence is used.
            var sentenceStart = billingReceipt.LastIndexOf(TicketNumberSentenceStart, StringComparison.Ordinal);
            if (sentenceStart < 0) return false;

            var digitsStart = sentenceStart + TicketNumberSentenceStart.Length;
            var digitsEnd = digitsStart;
            while (digitsEnd < billingReceipt.Length && char.IsAsciiDigit(billingReceipt[digitsEnd]))
            {
                digitsEnd++;
            }

            var digitsLength = digitsEnd - digitsStart;
            // A number of at most 18 digits always fits in a long, and NumberStyles.None rejects
            // signs and spaces. Zero is refused, so #0 or #0000 reads as no ticket.
            return digitsLength > 0 &&
                   digitsLength <= MaximumTicketNumberDigits &&
                   long.TryParse(
                       billingReceipt.AsSpan(digitsStart, digitsLength),
                       NumberStyles.None,
                       CultureInfo.InvariantCulture,
                       out publicTicketNumber) &&
                   publicTicketNumber > 0;
        }
    }
}
