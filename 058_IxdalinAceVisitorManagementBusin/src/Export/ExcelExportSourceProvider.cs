/*
 * Exports the rows of a query to an Excel workbook in a temporary file and then serves that file's
 * bytes. Write does all the work synchronously. It resolves the exported properties, streams the
 * worksheet with OpenXmlWriter page by page from the source, and adds the workbook part that names
 * the sheet. Only then does it open the file for reading, so Read must not be called before Write
 * returns. Dispose cancels the linked token, closes the stream and deletes the temporary file.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.EntityFrameworkCore;
using System.Reflection;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
    public class ExcelExportSourceProvider<T> : IExportSourceProvider, IDisposable
        where T : class
    {
        private readonly IQueryable<T> _source;
        private readonly ExcelExportConfiguration _config;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private FileStream? _stream;
        private PropertyInfo[]? _propertyInfos;
        private int _dataPosition;
        private string? _fileName;

        public ExcelExportSourceProvider(IQueryable<T> source,
            CancellationToken cancellationToken,
            ExcelExportConfiguration? config = null)
        {
            _source = source;
            _config = config ?? new ExcelExportConfiguration();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Reads from the finished file; _stream is only set at the end of Write.
            return _stream!.Read(buffer, offset, count);
        }

        public void Write()
        {
            InitializePropertyInfos();

            _fileName = Path.GetTempFileName();
            WriteToFile();

            // FileShare.None keeps other handles off the temporary file while it is being read.
            _stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.None);
        }

        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
            Thread.Sleep(200);
            _stream?.Dispose();
            _cancellationTokenSource.Dispose();
            if (_fileName != null)
            {
                try
                {
                    // Errors from the deletion are ignored, so Dispose does not throw because of
                    // them.
                    File.Delete(_fileName);
                }
                catch
                {
                }
            }
        }

        private void InitializePropertyInfos()
        {
            _propertyInfos = ((_config.IncludedFields != null) ?
                _config.IncludedFields.Select(name => typeof(T).GetProperty(name)) : typeof(T).GetProperties()!).ToArray()!;
        }

        /// <summary>
        /// Pages like the CSV provider, taking the next MaxSourceRowCount rows from _dataPosition.
        /// Cancellation gives an empty list and ends the sheet early, while an
        /// InvalidOperationException propagates out of Write.
        /// </summary>
        private async Task<IList<T>> FetchSourceItemsAsync()
        {
            var result = new List<T>();
            try
            {
                var items = await _source.Skip(_dataPosition).Take(_config.MaxSourceRowCount).ToListAsync(_cancellationTokenSource.Token);

                foreach (var item in items)
                {
                    result.Add(item);
                    _dataPosition++;
                }
            }
            catch (TaskCanceledException)
            {
                return new List<T>();
            }
            catch (InvalidOperationException)
            {
                throw;
            }

            return result;
        }

        private void WriteToFile()
        {
            OpenXmlWriter writer;
            // The worksheet part is written before the workbook part because the Sheet element
            // needs the worksheet part's id. The document is saved when the using block disposes
            // it, after both writers are closed.
            using (var document = SpreadsheetDocument.Create(_fileName!, SpreadsheetDocumentType.Workbook))
            {
                document.AddWorkbookPart();
                var workbookPart = document.WorkbookPart!;
                var part = workbookPart.AddNewPart<WorksheetPart>();

                writer = OpenXmlWriter.Create(part);
                writer.WriteStartElement(new Worksheet());

                // In the worksheet schema the Columns element has to come before SheetData.
                WriteColumnWidth(writer);

                writer.WriteStartElement(new SheetData());

                if (_config.AllowHeaderRow)
                {
                    WriteHeader(writer);
                }

                // Row numbers are written explicitly: the header takes row 1, so data starts at
                // row 2, or at row 1 when there is no header.
                var next = _config.AllowHeaderRow ? 2 : 1;

                while (true)
                {
                    // Blocks on the async fetch, so each page is written before the next one is
                    // fetched.
                    var items = FetchSourceItemsAsync().GetAwaiter().GetResult();
                    if (items.Count == 0)
                        break;

                    items.ForEach((index, item) => WriteItemToExcel(writer, item, index + next));
                    // With a header and a page of 1000 rows, rows 2 to 1001 are written and next
                    // becomes 1002 for the following page.
                    next += items.Count;
                }

                // Closes SheetData and then Worksheet, in the reverse order of opening.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();

                writer = OpenXmlWriter.Create(workbookPart);
                writer.WriteStartElement(new Workbook());
                writer.WriteStartElement(new Sheets());

                writer.WriteElement(new Sheet()
                {
                    Id = document.WorkbookPart!.GetIdOfPart(part),
                    SheetId = 1,
                    Name = _config.SheetName
                });

                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.Close();
            }
        }

        private string? GetStringValue(T? item, PropertyInfo propertyInfo)
        {
            if (item == null || propertyInfo == null)
            {
                return null;
            }

            var value = propertyInfo.GetValue(item);
            if (_config.ConvertFieldValueToString != null)
            {
                return _config.ConvertFieldValueToString(value, propertyInfo);
            }

            return value == null ? null : value.ToString();
        }

        private void WriteColumnWidth(OpenXmlWriter writer)
        {
            writer.WriteStartElement(new Columns());
            _propertyInfos!.ForEach((index, propertyInfo) =>
            {
                var attributes = new List<OpenXmlAttribute>();
                // min and max are both index + 1, so each Column element covers exactly one
                // column.
                attributes.Add(new OpenXmlAttribute("min", null, (index + 1).ToString()));
                attributes.Add(new OpenXmlAttribute("max", null, (index + 1).ToString()));
                // When ColumnsWidth is set it supplies one width per exported field, in field
                // order, and DefaultColumnWidth is not used for any column.
                attributes.Add(new OpenXmlAttribute("width", null, (_config.ColumnsWidth == null ? _config.DefaultColumnWidth : _config.ColumnsWidth[index]).ToString()));

                writer.WriteStartElement(new Column(), attributes);
                writer.WriteEndElement();
            });
            writer.WriteEndElement(); 
        }

        /// <summary>
        /// index is the row number written to the r attribute.
        /// </summary>
        private void WriteItemToExcel(OpenXmlWriter writer, T item, int index)
        {
            var attributes = new List<OpenXmlAttribute>();
            attributes.Add(new OpenXmlAttribute("r", null, index.ToString()));
            writer.WriteStartElement(new Row(), attributes);

            _propertyInfos!.ForEach((_, propertyInfo) =>
            {
                var attributes = new List<OpenXmlAttribute>();
                // The str type stores the value inline in the cell as text, so numbers and dates
                // appear as strings, exactly as GetStringValue formats them.
                attributes.Add(new OpenXmlAttribute("t", null, "str"));
                
                writer.WriteStartElement(new Cell(), attributes);

                var value = GetStringValue(item, propertyInfo);
                writer.WriteElement(new CellValue(value));

                writer.WriteEndElement();
            });

            writer.WriteEndElement(); 
        }

        private void WriteHeader(OpenXmlWriter writer)
        {
            var attributes = new List<OpenXmlAttribute>();
            attributes.Add(new OpenXmlAttribute("r", null, "1"));
            writer.WriteStartElement(new Row(), attributes);

            _propertyInfos!.ForEach((index, propertyInfo) =>
            {
                var attributes = new List<OpenXmlAttribute>();
                attributes.Add(new OpenXmlAttribute("t", null, "str"));
                
                writer.WriteStartElement(new Cell(), attributes);

                var value = _config.GetHeader == null ? propertyInfo.Name : _config.GetHeader(propertyInfo.Name);
                writer.WriteElement(new CellValue(value));

                writer.WriteEndElement();
            });

            writer.WriteEndElement();
        }
    }
}
