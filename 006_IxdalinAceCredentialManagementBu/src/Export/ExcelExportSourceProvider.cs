/*
 * Exports an IQueryable<T> as a single-sheet xlsx workbook built in a temporary file. Write fixes
 * the column list, streams the worksheet to the file page by page with OpenXmlWriter, then writes
 * the workbook part that names the sheet, and then reopens the file for reading. The whole file is
 * produced synchronously inside Write, so the first read waits for it, and Read then just passes
 * through to the file stream. Dispose cancels any running query, closes the stream and deletes the
 * temporary file.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Spreadsheet = DocumentFormat.OpenXml.Spreadsheet;
using System.IO;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export.Configuration;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export
{
    public class ExcelExportSourceProvider<T> : IExportSourceProvider where T : class
    {
        private readonly IQueryable<T> _source;
        private readonly ExcelExportConfiguration _config;
        private readonly CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Opened only after the workbook is complete; null until Write finishes.
        /// </summary>
        private FileStream _stream;
        private PropertyInfo[] _propertyInfos;
        private int _dataPosition;
        /// <summary>
        /// Temporary file path; null means Write never ran, so Dispose has nothing to delete.
        /// </summary>
        private string _fileName;

        public ExcelExportSourceProvider(IQueryable<T> source, CancellationToken cancellationToken, ExcelExportConfiguration config = null)
        {
            _source = source;
            _config = config ?? new ExcelExportConfiguration();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        public void Write()
        {
            InitializePropertyInfos();
            // GetTempFileName creates a uniquely named empty file, which WriteToFile then fills.
            _fileName = Path.GetTempFileName();
            WriteToFile();
            // FileShare.None keeps other handles off the file while it is being read.
            _stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.None);
        }
        public void Dispose()
        {
            // Cancels any page query still running before the file is released.
            _cancellationTokenSource.Cancel();
            Thread.Sleep(200);
            _stream?.Dispose();
            _cancellationTokenSource.Dispose();

            if (_fileName != null)
            {
                try
                {
                    File.Delete(_fileName);
                }
                catch
                {
                    // Errors while deleting the temporary file are ignored
                }
            }
        }
        private void InitializePropertyInfos()
            => _propertyInfos = (_config.IncludedFields != null
                ? _config.IncludedFields.Select(name => typeof(T).GetProperty(name))
                : typeof(T).GetProperties().Select(a => a)).ToArray();

        private async Task<IList<T>> FetchSourceItemsAsync()
        {
            var result = new List<T>();
            try
            {
                // Same offset paging as the CSV export: each call continues after the
                // _dataPosition rows already fetched.
                foreach (var item in await _source.Skip(_dataPosition).Take(_config.MaxSourceRowCount)
                    .ToListAsync(_cancellationTokenSource.Token))
                {
                    result.Add(item);
                    _dataPosition++;
                }
            }
            catch (TaskCanceledException)
            {
                // Errors are rethrown, so a failed or cancelled query escapes Write to whoever is
                // reading the stream, rather than ending the file early.
                throw;
            }
            catch (InvalidOperationException)
            {
                throw;
            }

            return result;
        }
        private void WriteToFile()
        {
            // The worksheet part is written first because the workbook's Sheet entry needs that
            // part's relationship id.
            var document = SpreadsheetDocument.Create(_fileName, SpreadsheetDocumentType.Workbook);
            document.AddWorkbookPart();
            var workSheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();

            var writer = OpenXmlWriter.Create(workSheetPart);
            // Element order matters in the sheet XML: the column widths must come before the sheet
            // data.
            writer.WriteStartElement(new Spreadsheet.Worksheet());
            WriteColumnWidth(writer);
            writer.WriteStartElement(new Spreadsheet.SheetData());

            if (_config.AllowHeaderRow)
            {
                WriteHeader(writer);
            }

            // Data rows start at row 2 when row 1 holds the header.
            int next = _config.AllowHeaderRow ? 2 : 1;
            while (true)
            {
                // Waits on the async query here because the OpenXmlWriter is driven synchronously.
                var items = FetchSourceItemsAsync().GetAwaiter().GetResult();
                if (items.Count == 0)
                {
                    break;
                }

                // Each row number is the ForEach index plus next; next then moves past the page,
                // so with a header and 1000-row pages the second page starts from next = 1002.
                items.ForEach((index, item) => WriteItemToExcel(writer, item, index + next));
                next += items.Count;
            }

            // Closes SheetData and then Worksheet, in reverse of the order they were opened.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();

            writer = OpenXmlWriter.Create(document.WorkbookPart);
            writer.WriteStartElement(new Spreadsheet.Workbook());
            writer.WriteStartElement(new Spreadsheet.Sheets());

            // The only sheet, pointing at the worksheet part written above and named by SheetName.
            writer.WriteElement(new Spreadsheet.Sheet()
            {
                Id = document.WorkbookPart.GetIdOfPart(workSheetPart),
                SheetId = 1,
                Name = _config.SheetName
            });

            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();

            // Disposing the document saves the package to the temporary file, which Write then
            // reopens for reading.
            document.Dispose();
        }

        private string GetStringValue(T item, PropertyInfo propertyInfo)
        {
            // A null PropertyInfo, from an included name that T lacks, gives a null cell value.
            if (item == null || propertyInfo == null) { return null; }
            var value = propertyInfo.GetValue(item);
            if (_config.ConvertFieldValueToString != null)
            {
                return _config.ConvertFieldValueToString.Invoke(value, propertyInfo);
            }

            //default
            return value?.ToString();
        }

        private void WriteColumnWidth(OpenXmlWriter writer)
        {
            // One col element per column: min and max are the same 1-based column number, and the
            // width is taken from ColumnsWidth at that position or from DefaultColumnWidth.
            writer.WriteStartElement(new Spreadsheet.Columns());
            _propertyInfos.ForEach((index, propertyInfo) =>
            {
                var attributes = new List<OpenXmlAttribute>
                {
                    new OpenXmlAttribute("min", null, (index + 1).ToString()),
                    new OpenXmlAttribute("max", null, (index + 1).ToString()),
                    new OpenXmlAttribute("width", null, (_config.ColumnsWidth == null ? _config.DefaultColumnWidth : _config.ColumnsWidth[index]).ToString())
                };

                writer.WriteStartElement(new Spreadsheet.Column(), attributes);

                writer.WriteEndElement();
            });

            writer.WriteEndElement();
        }

        private void WriteItemToExcel(OpenXmlWriter writer, T item, int index)
        {
            // Explicit row reference r, matching the numbering worked out in WriteToFile.
            var attributes = new List<OpenXmlAttribute>
            {
                new OpenXmlAttribute("r", null, index.ToString())
            };

            writer.WriteStartElement(new Spreadsheet.Row(), attributes);
            _propertyInfos.ForEach((a, propertyInfo) =>
            {
                // The str cell type keeps the text in the cell itself, so no shared string part is
                // needed.
                var attributes = new List<OpenXmlAttribute>
                {
                    new OpenXmlAttribute("t", null, "str")
                };
                writer.WriteStartElement(new Spreadsheet.Cell(), attributes);
                var value = GetStringValue(item, propertyInfo);
                writer.WriteElement(new Spreadsheet.CellValue(value));

                writer.WriteEndElement();
            });

            writer.WriteEndElement();
        }

        /// <summary>
        /// The header is always row 1; its names come from GetHeader when set, otherwise from the
        /// property names.
        /// </summary>
        private void WriteHeader(OpenXmlWriter writer)
        {
            var attributes = new List<OpenXmlAttribute>
            {
                new OpenXmlAttribute("r", null, "1")
            };

            writer.WriteStartElement(new Spreadsheet.Row(), attributes);
            _propertyInfos.ForEach((index, propertyInfo) =>
            {
                var attributes = new List<OpenXmlAttribute>
                {
                     new OpenXmlAttribute("t", null, "str")
                };

                writer.WriteStartElement(new Spreadsheet.Cell(), attributes);
                var v = _config.GetHeader == null ? propertyInfo.Name : _config.GetHeader(propertyInfo.Name);
                writer.WriteElement(new Spreadsheet.CellValue(v));
                writer.WriteEndElement();
            });

            writer.WriteEndElement();
        }
    }
}
