using System.Text;
using System.Text.Json;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Builds CSV text for download, and reads it back.
/// </summary>
/// <remarks>
/// <para>
/// Fields are separated by commas. A value is enclosed in double quotes when it contains a comma,
/// quote or line break, and a quote inside it is doubled.
/// </para>
/// <para>
/// A value whose first character is <c>=</c>, <c>+</c>, <c>-</c>, <c>@</c>, a tab or a carriage
/// return is written with a leading apostrophe, and <see cref="ParseRow"/> removes it again.
/// Spreadsheet applications evaluate such a cell as a formula when the file is opened, which is
/// how CSV injection runs its payload.
/// </para>
/// </remarks>
public static class CsvExportService
{
    private const char FormulaGuard = '\'';

    private static readonly char[] _formulaPrefixes = ['=', '+', '-', '@', '\t', '\r'];
    private static readonly char[] _quoteTriggers = [',', '"', '\n', '\r'];

    /// <summary>
    /// Gets the number of records between explicit flushes to the underlying stream.
    /// </summary>
    /// <remarks>
    /// <c>StreamWriter</c> already buffers, so per-row flushing only issued needless
    /// writes; flushing every N records keeps the download streaming while paying for a write
    /// only when the buffer is actually full.
    /// </remarks>
    private const int RowsPerFlush = 500;

    /// <summary>
    /// Escapes one field for CSV output.
    /// </summary>
    /// <param name="value">The raw field value.</param>
    /// <returns>The escaped field text.</returns>
    public static string EscapeField(string? value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // Neutralise the value before quoting it, so the guard ends up inside the quotes.
        var output = value;
        // Only the first character is checked; "a=1" is written unchanged because a spreadsheet
        // reads only a leading sign as a formula.
        if (_formulaPrefixes.Contains(value[0]))
        {
            // "=SUM(A1)" becomes "'=SUM(A1)"; a leading carriage return also triggers quoting
            // below, so the guard ends up inside the quotes.
            output = FormulaGuard + value;
        }

        if (output.IndexOfAny(_quoteTriggers) < 0)
        {
            return output;
        }

        // A quote is doubled, so a"b is written as "a""b".
        return '"' + output.Replace("\"", "\"\"") + '"';
    }

    /// <summary>
    /// Builds a single CSV record from the supplied field values.
    /// </summary>
    /// <param name="fields">The fields, in column order.</param>
    /// <returns>The CSV record text, without a trailing line break.</returns>
    public static string BuildRow(IEnumerable<string?> fields)
    {
        ArgumentNullException.ThrowIfNull(fields);

        var output = new StringBuilder();
        var first = true;
        foreach (var field in fields)
        {
            if (!first)
            {
                output.Append(',');
            }

            output.Append(EscapeField(field));
            first = false;
        }

        return output.ToString();
    }

    /// <summary>
    /// Reads one CSV record, to the rules <see cref="BuildRow"/> writes: commas separate,
    /// a field containing a comma, quote or line break is enclosed in double quotes, and a
    /// quote inside an enclosed field is doubled.
    /// </summary>
    /// <param name="line">The record text, without its line break.</param>
    /// <returns>The fields, in column order.</returns>
    /// <remarks>
    /// A leading apostrophe, written by <see cref="EscapeField"/> to hold a value back from
    /// spreadsheet formula evaluation, is removed again.
    /// </remarks>
    public static List<string> ParseRow(string line)
    {
        ArgumentNullException.ThrowIfNull(line);

        // With line breaks kept inside fields the parse always yields exactly one row, so index 0
        // exists even for an empty line, which gives one empty field.
        return ParseRows(line, lineBreaksEndRows: false)[0];
    }

    /// <summary>
    /// Reads a whole CSV document: the record splitting and the quoting of <see cref="ParseRow"/>,
    /// but with a line break outside a quoted field ending the record.
    /// </summary>
    /// <param name="csv">The document text.</param>
    /// <returns>The records, each of its fields in column order.</returns>
    public static List<List<string>> ParseDocument(string csv)
    {
        ArgumentNullException.ThrowIfNull(csv);

        return ParseRows(csv, lineBreaksEndRows: true);
    }

    /// <summary>
    /// Reads CSV text to <see cref="BuildRow"/>'s rules.
    /// </summary>
    /// <param name="lineBreaksEndRows">
    /// Whether a line break outside a quoted field ends the record. When it does not, the line
    /// break is kept as part of the field.
    /// </param>
    private static List<List<string>> ParseRows(string text, bool lineBreaksEndRows)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        var inQuotes = false;
        for (var index = 0; index < text.Length; index++)
        {
            var current = text[index];
            if (inQuotes)
            {
                // Inside quotes a doubled quote is a literal quote; a single quote only closes the
                // quoted section.
                if (current == '"' && index + 1 < text.Length && text[index + 1] == '"')
                {
                    field.Append('"');
                    index++;
                }
                else if (current == '"')
                {
                    inQuotes = false;
                }
                else
                {
                    field.Append(current);
                }
            }
            else if (current == ',')
            {
                row.Add(RemoveFormulaGuard(field.ToString()));
                field.Clear();
            }
            else if (current == '"' && field.Length == 0)
            {
                inQuotes = true;
            }
            else if (lineBreaksEndRows && current is '\n' or '\r')
            {
                // A "\r\n" pair ends a single record.
                if (current == '\r' && index + 1 < text.Length && text[index + 1] == '\n')
                {
                    index++;
                }

                row.Add(RemoveFormulaGuard(field.ToString()));
                field.Clear();
                rows.Add(row);
                row = [];
            }
            else
            {
                field.Append(current);
            }
        }

        // The last field and row are always added, so text ending in a line break yields a
        // trailing row holding one empty field.
        row.Add(RemoveFormulaGuard(field.ToString()));
        rows.Add(row);
        return rows;
    }

    private static string RemoveFormulaGuard(string field)
    {
        // The apostrophe is removed only when a formula character follows, so a value that itself
        // began "'a" keeps its apostrophe.
        return field.Length > 1 && field[0] == FormulaGuard && _formulaPrefixes.Contains(field[1])
            ? field[1..]
            : field;
    }

    /// <summary>
    /// Builds a complete CSV document from the supplied headers and rows.
    /// </summary>
    /// <param name="headers">The column headers.</param>
    /// <param name="rows">The data rows, each in column order.</param>
    /// <returns>The CSV document text.</returns>
    public static string BuildCsv(IEnumerable<string?> headers, IEnumerable<IEnumerable<string?>> rows)
    {
        ArgumentNullException.ThrowIfNull(headers);
        ArgumentNullException.ThrowIfNull(rows);

        var output = new StringBuilder();
        // AppendLine uses Environment.NewLine, so line endings follow the host; ParseDocument
        // accepts "\n", "\r" and "\r\n".
        output.AppendLine(BuildRow(headers));

        foreach (var row in rows)
        {
            output.AppendLine(BuildRow(row));
        }

        return output.ToString();
    }

    /// <summary>
    /// Builds a complete CSV document by reflecting the public properties of each item.
    /// </summary>
    /// <typeparam name="T">The DTO element type.</typeparam>
    /// <param name="items">The DTO instances to serialise; column order follows the first item's property order.</param>
    /// <returns>The CSV document text, or <see cref="string.Empty"/> when <paramref name="items"/> is empty.</returns>
    public static string BuildCsv<T>(IReadOnlyList<T> items)
    {
        ArgumentNullException.ThrowIfNull(items);

        if (items.Count == 0)
        {
            return string.Empty;
        }

        using var serialized = JsonSerializer.SerializeToDocument(items);
        var serializedItems = serialized.RootElement.EnumerateArray().ToList();

        // Headers come from the first item only; later items are assumed to serialise the same
        // properties in the same order.
        var headers = serializedItems[0].EnumerateObject().Select(property => property.Name).ToList();
        var rows = new List<List<string>>();

        foreach (var serializedItem in serializedItems)
        {
            // JsonElement.ToString gives the raw value text, so strings appear without quotes and
            // a nested object appears as its JSON text.
            rows.Add(serializedItem.EnumerateObject().Select(property => property.Value.ToString()).ToList());
        }

        return BuildCsv(headers, rows);
    }

    /// <summary>
    /// Streams a CSV document to the supplied destination, flushing as records are written.
    /// </summary>
    /// <param name="destination">The response stream to write into; the caller retains ownership.</param>
    /// <param name="headers">The column headers.</param>
    /// <param name="rows">The async sequence of data rows, each in column order.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that completes when the document has been written and flushed.</returns>
    public static async Task WriteAsync(
        Stream destination,
        IEnumerable<string?> headers,
        IAsyncEnumerable<IEnumerable<string?>> rows,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(destination);
        ArgumentNullException.ThrowIfNull(headers);
        ArgumentNullException.ThrowIfNull(rows);

        // No byte-order mark is written, and leaveOpen keeps the caller's stream open after the
        // writer is disposed.
        var writer = new StreamWriter(destination, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false), bufferSize: 8192, leaveOpen: true);
        try
        {
            await writer.WriteLineAsync(BuildRow(headers));

            var rowsSinceFlush = 0;
            await foreach (var row in rows.WithCancellation(cancellationToken))
            {
                await writer.WriteLineAsync(BuildRow(row));

                rowsSinceFlush++;
                if (rowsSinceFlush >= RowsPerFlush)
                {
                    await writer.FlushAsync(cancellationToken);
                    rowsSinceFlush = 0;
                }
            }

            // The final flush writes the rows after the last full batch of 500; without it up to
            // 499 rows could stay in the buffer.
            await writer.FlushAsync(cancellationToken);
        }
        finally
        {
            // Disposal runs even on cancellation or failure, and leaves the destination stream
            // open.
            await writer.DisposeAsync();
        }
    }
}
