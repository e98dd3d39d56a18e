/*
 * Converts each field of a Pr22 Document into a string-valued ScanDataField: the three date fields
 * become ISO round-trip timestamps, the face becomes a base64 JPEG, and other fields use their
 * best string value or else a hex dump of their raw bytes. The static helpers hold no state. A
 * field whose conversion throws is logged and left out, so the result can be shorter than the
 * document's field list.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Microsoft.Extensions.Logging;
using Pr22.Exceptions;
using Pr22.Processing;

#pragma warning disable CA1416

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Infrastructure;

internal sealed class ArhScannedDocumentParser
{
    private readonly ILogger<ArhScannedDocumentParser> _logger;

    public ArhScannedDocumentParser(ILogger<ArhScannedDocumentParser> logger)
    {
        _logger = logger;
    }

    public List<ScanDataField> ParseDocument(Document document)
    {
        var scanDataFields = new List<ScanDataField>();
        foreach (var fieldReference in document.GetFields())
        {
            // A per-field try means a bad date or image drops only that entry while the rest are
            // still parsed.
            try
            {
                _logger.LogTrace("Analyzing field {FieldId}...", fieldReference.Id);
                var field = document.GetField(fieldReference);
                // The enum casts map by numeric value, so ScanDataFieldId and ScanDataFieldStatus
                // need the same numbers as the Pr22 values.
                var scanDataField = new ScanDataField
                                    {
                                        FieldId = (ScanDataFieldId)fieldReference.Id,
                                        Status = (ScanDataFieldStatus)field.GetStatus(),
                                        Value = fieldReference.Id switch
                                        {
                                            FieldId.IssueDate => ParseDate(fieldReference, field),
                                            FieldId.BirthDate => ParseDate(fieldReference, field),
                                            FieldId.ExpiryDate => ParseDate(fieldReference, field),
                                            FieldId.Face => ParseImage(field),
                                            _ => ParseDefaultField(field),
                                        },
                                    };

                _logger.LogTrace("Analyzed field {FieldId} with status {Status}",
                                 fieldReference.Id,
                                 scanDataField.Status);

                scanDataFields.Add(scanDataField);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Error while analyzing field {FieldId}", fieldReference.Id);
            }
        }

        return scanDataFields;
    }

    private static string ParseDate(FieldReference fieldReference, Field field)
    {
        var unparsedDate = field.GetBestStringValue();
        // Only the full "yyyy-MM-dd" shape or its "XX" century form can pass; anything else
        // throws, and ParseDocument skips the field.
        if (unparsedDate.Length != 10)
        {
            throw new InvalidOperationException($"Date {unparsedDate} for field {fieldReference.Id} has not the expected length of 10");
        }

        // XX marks an unknown century: two-digit years up to 20 years
        // after the current one are taken as 20xx, all others as 19xx
        if (unparsedDate.StartsWith("XX"))
        {
            var currentYear = DateTime.Now.Year % 100;
            var expectedYear = 20;
            // In 2025 latestYear is 45, so "XX30-05-01" becomes "2030-05-01" and "XX60-05-01"
            // becomes "1960-05-01"; the modulo wraps the limit, making it 5 in 2085.
            var latestYear = (currentYear + expectedYear) % 100;
            if (int.Parse(unparsedDate.Substring(2, 2)) <= latestYear)
            {
                unparsedDate = "20" + unparsedDate[2..];
            }
            else
            {
                unparsedDate = "19" + unparsedDate[2..];
            }
        }

        // Parsing as a DateTime with unspecified kind, "O" gives for example
        // "2030-05-01T00:00:00.0000000" with no offset.
        return DateTime.ParseExact(unparsedDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("O");
    }

    private static string ParseImage(Field field)
    {
        if (!OperatingSystem.IsWindowsVersionAtLeast(6, 1))
        {
            throw new InvalidOperationException("Image parsing is only supported on Windows 6.1 or later");
        }

        byte[] byteImage;
        using (var ms = new MemoryStream())
        {
            field.GetImage().ToBitmap().Save(ms, ImageFormat.Jpeg);
            byteImage = ms.ToArray();
        }

        return Convert.ToBase64String(byteImage);
    }

    private static string ParseDefaultField(Field field)
    {
        try
        {
            return field.GetBestStringValue();
        }
        catch (InvalidParameter)
        {
            // Only the first 16 bytes of the raw value are rendered.
            return ConvertBinaryToString(field.GetBinaryValue(), 0, 16);
        }
    }

    /// <summary>
    /// Builds a fixed-width line for bytes pos to pos+sz: hex pairs, then a text view showing bytes
    /// 33 to 126 as characters and others as '.', padded when input runs short; {0x41, 0x0A} with
    /// sz 16 gives "41 0A " plus 42 spaces, then "A." plus 14 spaces.
    /// </summary>
    private static string ConvertBinaryToString(byte[] arr, int pos, int sz)
    {
        var hex = new System.Text.StringBuilder(string.Empty);
        var text = new System.Text.StringBuilder(string.Empty);
        var index = pos;
        for (; index < arr.Length && index < pos + sz; index++)
        {
            _ = hex.Append(arr[index].ToString("X2")).Append(' ');
            _ = text.Append(arr[index] >= 33 && arr[index] <= 126 ? (char)arr[index] : '.');
        }

        for (; index < pos + sz; index++)
        {
            _ = hex.Append("   ");
            _ = text.Append(' ');
        }

        return hex + "" + text;
    }
}
