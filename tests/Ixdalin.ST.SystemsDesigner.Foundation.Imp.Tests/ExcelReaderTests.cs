using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using Autofac;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class ExcelReaderTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

        public class DeviceRow
        {
            [ExcelInputField("Main CTN")]
            public string Ctn { get; set; }

            [ExcelInputField("Quantity")]
            public int Quantity { get; set; }
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        /// <summary>
        /// Writes a minimal xlsx workbook; each sheet is given as rows of cells, where a number
        /// becomes a numeric cell and anything else an inline text cell.
        /// </summary>
        private void WriteWorkbook(params (string Name, object[][] Rows)[] sheets)
        {
            using (var zip = ZipFile.Open(_path, ZipArchiveMode.Create))
            {
                void Add(string name, string content)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(content);
                    }
                }

                const string Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                Add("[Content_Types].xml",
                    "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + string.Concat(sheets.Select((s, i) => $"<Override PartName=\"/xl/worksheets/sheet{i + 1}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"))
                    + "</Types>");
                Add("_rels/.rels",
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + $"<Relationship Id=\"rId1\" Type=\"{Rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Add("xl/workbook.xml",
                    $"<workbook xmlns=\"{Main}\" xmlns:r=\"{Rel}\"><sheets>"
                    + string.Concat(sheets.Select((s, i) => $"<sheet name=\"{s.Name}\" sheetId=\"{i + 1}\" r:id=\"rId{i + 1}\"/>"))
                    + "</sheets></workbook>");
                Add("xl/_rels/workbook.xml.rels",
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + string.Concat(sheets.Select((s, i) => $"<Relationship Id=\"rId{i + 1}\" Type=\"{Rel}/worksheet\" Target=\"worksheets/sheet{i + 1}.xml\"/>"))
                    + "</Relationships>");
                for (int i = 0; i < sheets.Length; i++)
                {
                    var rows = sheets[i].Rows.Select((cells, r) =>
                        $"<row r=\"{r + 1}\">"
                        + string.Concat(cells.Select((c, col) => c is int number
                            ? $"<c r=\"{(char)('A' + col)}{r + 1}\"><v>{number}</v></c>"
                            : $"<c r=\"{(char)('A' + col)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(c?.ToString() ?? string.Empty)}</t></is></c>"))
                        + "</row>");
                    Add($"xl/worksheets/sheet{i + 1}.xml", $"<worksheet xmlns=\"{Main}\"><sheetData>{string.Concat(rows)}</sheetData></worksheet>");
                }
            }
        }

        [Fact]
        public void RowsOfTheNamedSheetAreReadByHeaderAndBlankRowsSkipped()
        {
            WriteWorkbook(
                ("About", new[] { new object[] { "Version" }, new object[] { "1.0" } }),
                ("Devices", new[]
                {
                    new object[] { "Quantity", "Comment", "Main CTN" },
                    new object[] { 4, "hall", "FAP-425" },
                    new object[] { "", "", "" },
                    new object[] { 2, "", "FMC-420" },
                }));

            using (var container = FoundationContainer.Build())
            {
                var rows = container.Resolve<IExcelReader>()
                    .Read<DeviceRow>(_path, new ExcelReaderOptions { HeaderRow = 1, SpreadSheetName = "Devices" })
                    .ToList();

                Assert.Equal(new[] { ("FAP-425", 4), ("FMC-420", 2) }, rows.Select(r => (r.Ctn, r.Quantity)));
            }
        }

        [Fact]
        public void MissingSheetAndInvalidCellAreReported()
        {
            WriteWorkbook(("Devices", new[] { new object[] { "Main CTN", "Quantity" }, new object[] { "FAP-425", "many" } }));

            using (var container = FoundationContainer.Build())
            {
                var reader = container.Resolve<IExcelReader>();
                Assert.Throws<SpreadSheetNotFoundException>(() => reader.Read<DeviceRow>(_path, new ExcelReaderOptions { HeaderRow = 1, SpreadSheetName = "Parameters" }));
                var error = Assert.Throws<InvalidDataException>(() => reader.Read<DeviceRow>(_path, new ExcelReaderOptions { HeaderRow = 1, SpreadSheetName = "Devices" }));
                Assert.Contains("row 2", error.Message);
            }
        }
    }
}
