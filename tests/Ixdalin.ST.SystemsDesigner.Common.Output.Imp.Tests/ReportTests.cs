using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;
using Word = DocumentFormat.OpenXml.Wordprocessing;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp.Tests
{
    /// <summary>
    /// Word and Excel reports filled from templates through the output module.
    /// </summary>
    public sealed class ReportTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ssd-output-" + Guid.NewGuid().ToString("N"));
        private readonly IContainer _container;

        public ReportTests()
        {
            Directory.CreateDirectory(_folder);
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Output.Imp.Module());
            _container = builder.Build();
        }

        public void Dispose()
        {
            _container.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AnExcelReportGetsTheTitleAndOneRowPerItem()
        {
            var template = Path.Combine(_folder, "bom.xltx");
            WriteExcelTemplate(template, "BOM", new[] { "{Title}", null, "{Name}|{Count}" });
            var output = Path.Combine(_folder, "bom.xlsx");

            using (var report = _container.Resolve<IOutputReportBuilderFactory>().Create("en", "Other", "BOM", template))
            {
                report.ReplacePlaceHolders(new Dictionary<string, string> { ["{Title}"] = "Hotel" });
                report.WriteOutputData(new OutputData<Line>(Lines, null, new LineProperties()), 0, null, null, null, new[] { "{Name}", "{Count}" });
                report.SaveTo(output);
            }

            Assert.Equal(
                new[] { "A1=Hotel", "A3=Panel", "B3=1", "A4=Optical detector", "B4=40" },
                ReadCells(output));
        }

        [Fact]
        public void AnUnstyledTemplateIsFilledAndItsRowsStayInOrder()
        {
            var template = Path.Combine(_folder, "plain.xltx");
            WriteExcelTemplate(template, "BOM", new[] { "{Name}|{Count}", null, null, "Total" }, styled: false);
            var output = Path.Combine(_folder, "plain.xlsx");

            using (var report = _container.Resolve<IOutputReportBuilderFactory>().Create("en", "Other", "BOM", template))
            {
                report.WriteOutputData(new OutputData<Line>(Lines, null, new LineProperties()), 0, null, null, null, new[] { "{Name}", "{Count}" });
                report.SaveTo(output);
            }

            Assert.Equal(new[] { "A1=Panel", "B1=1", "A2=Optical detector", "B2=40", "A4=Total" }, ReadCells(output));
        }

        [Fact]
        public void AnExcelTemplateWithoutTheSheetIsRefused()
        {
            var template = Path.Combine(_folder, "other.xltx");
            WriteExcelTemplate(template, "Other", new[] { "{Name}" });

            using (var report = _container.Resolve<IOutputReportBuilderFactory>().Create("en", "Other", "BOM", template))
            {
                Assert.Throws<ArgumentException>(() => report.WriteOutputData(new OutputData<Line>(Lines, null, new LineProperties()), 0, null, null, null, new[] { "{Name}" }));
            }
        }

        [Fact]
        public void AWordReportReplacesItsPlaceholders()
        {
            var template = Path.Combine(_folder, "tender.dotx");
            using (var document = WordprocessingDocument.Create(template, WordprocessingDocumentType.Template))
            {
                document.AddMainDocumentPart().Document = new Word.Document(new Word.Body(
                    new Word.Paragraph(new Word.Run(new Word.Text("Tender for {Project}"))),
                    new Word.Paragraph(new Word.Run(new Word.Text("Prepared by {Author}")))));
            }

            var output = Path.Combine(_folder, "tender.docx");
            using (var report = _container.Resolve<IOutputReportBuilderFactory>().CreateWordDocumentBuilder("en", template))
            {
                report.ReplacePlaceHolders(new Dictionary<string, string> { ["{Project}"] = "Hotel", ["{Author}"] = "Planner" });
                report.SaveTo(output);
            }

            using (var document = WordprocessingDocument.Open(output, false))
            {
                var paragraphs = document.MainDocumentPart.Document.Body.Elements<Word.Paragraph>().Select(p => p.InnerText).ToArray();
                Assert.Equal(new[] { "Tender for Hotel", "Prepared by Planner" }, paragraphs);
            }
        }

        private static readonly Line[] Lines = { new Line("Panel", 1), new Line("Optical detector", 40) };

        /// <summary>Writes a template whose rows hold the given texts ('|' separates cells; null leaves a row empty; unstyled cells carry no style index).</summary>
        private static void WriteExcelTemplate(string path, string sheetName, string[] rows, bool styled = true)
        {
            using (var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Template))
            {
                var workbook = document.AddWorkbookPart();
                workbook.Workbook = new Workbook();
                var strings = workbook.AddNewPart<SharedStringTablePart>();
                strings.SharedStringTable = new SharedStringTable();
                var sheetData = new SheetData();
                for (var r = 0; r < rows.Length; r++)
                {
                    if (rows[r] == null)
                    {
                        continue;
                    }

                    var row = new Row { RowIndex = (uint)(r + 1) };
                    var texts = rows[r].Split('|');
                    for (var c = 0; c < texts.Length; c++)
                    {
                        strings.SharedStringTable.AppendChild(new SharedStringItem(new Text(texts[c])));
                        row.AppendChild(new Cell
                        {
                            CellReference = $"{(char)('A' + c)}{r + 1}",
                            DataType = CellValues.SharedString,
                            StyleIndex = styled ? 0U : null,
                            CellValue = new CellValue((strings.SharedStringTable.Count() - 1).ToString()),
                        });
                    }

                    sheetData.AppendChild(row);
                }

                var worksheet = workbook.AddNewPart<WorksheetPart>();
                worksheet.Worksheet = new Worksheet(sheetData);
                workbook.Workbook.AppendChild(new Sheets(new Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = sheetName }));
            }
        }

        private static string[] ReadCells(string path)
        {
            using (var document = SpreadsheetDocument.Open(path, false))
            {
                var strings = document.WorkbookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().Select(s => s.InnerText).ToArray();
                return document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>()
                    .Select(c => c.CellReference + "=" + (c.DataType?.Value == CellValues.SharedString ? strings[int.Parse(c.CellValue.Text)] : c.CellValue?.Text))
                    .ToArray();
            }
        }

        private sealed class Line
        {
            public Line(string name, int count)
            {
                Name = name;
                Count = count;
            }

            public string Name { get; }

            public int Count { get; }
        }

        private sealed class LineProperties : ItemPropertiesHandler<Line>
        {
            public object GetPropertyValue(string propertyPlaceHolder, Line item, string language)
            {
                return propertyPlaceHolder == "{Name}" ? (object)item.Name : item.Count;
            }
        }
    }
}
