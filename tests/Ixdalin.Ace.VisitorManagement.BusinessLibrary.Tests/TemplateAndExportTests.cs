using System.Globalization;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.Extensions.Logging.Abstractions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>Header texts of the export (a resources class as the web service passes its own).</summary>
public class ExportTexts { }

/// <summary>Visit export and the visitor pass document.</summary>
public class TemplateAndExportTests : IDisposable
{
    private readonly VisitorDatabase db = new();
    private static readonly DateTimeOffset Today = new DateTimeOffset(DateTime.Now.Date.AddHours(10));

    public void Dispose() => db.Dispose();

    [Theory]
    [InlineData(ExportEnum.ExportToCSVSemicolonDelimited, ';')]
    [InlineData(ExportEnum.ExportToCSVCommaDelimited, ',')]
    public async Task VisitsAreExportedAsCsv(ExportEnum format, char separator)
    {
        var visitId = await db.CreateVisitAsync("Export", Today, Today.AddHours(1));
        await db.NewVisitService().ApproveDenyAsync(visitId, true, "user-1");
        var fields = new Dictionary<string, ConfigurationSystemByGroup>
        {
            ["PersonalDataLastName"] = new() { Value = "1" },
            ["PersonalDataCompany"] = new() { Value = "1" },
            ["PersonalDataEmail"] = new() { Value = "0" },
            ["VisitExpectedDeparture"] = new() { Value = "1" },
        };

        using var stream = db.NewVisitService().ExportVisits(new FilterControlVisit(), fields, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, 0,
            typeof(ExportTexts), format, CancellationToken.None);
        var lines = new StreamReader(stream, Encoding.UTF8).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToList();

        Assert.True(lines.Count > 1, string.Join("|", lines));
        var header = lines[0].Split(separator);
        Assert.True(header.Length == lines[1].Split(separator).Length, string.Join("\n", lines));
        Assert.Contains("Last name", header);
        Assert.Contains("Company", header);
        Assert.DoesNotContain("Email", header);
        var row = lines[1].Split(separator);
        Assert.Equal("Export", row[Array.IndexOf(header, "Last name")]);
        Assert.Equal("Approved", row[Array.IndexOf(header, "Status")]);
        Assert.Equal(Today.AddHours(1).ToOffset(TimeSpan.Zero).ToString("yyyy-MM-dd HH:mm"), row[Array.IndexOf(header, "ExpDeparture")]);
    }

    [Fact]
    public async Task VisitsAreExportedAsExcel()
    {
        await db.CreateVisitAsync("Sheet", Today, Today.AddHours(1));
        var fields = new Dictionary<string, ConfigurationSystemByGroup> { ["PersonalDataLastName"] = new() { Value = "1" } };

        using var stream = db.NewVisitService().ExportVisits(null, fields, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, 0,
            typeof(ExportTexts), ExportEnum.ExportToExcel, CancellationToken.None);
        var bytes = new MemoryStream();
        stream.CopyTo(bytes);
        using var workbook = SpreadsheetDocument.Open(new MemoryStream(bytes.ToArray()), false);
        Assert.Equal("Visits", workbook.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Single().Name);
        var texts = workbook.WorkbookPart.WorksheetParts.Single().Worksheet.InnerText + workbook.WorkbookPart.SharedStringTablePart?.SharedStringTable.InnerText;
        Assert.Contains("Last name", texts);
        Assert.Contains("Sheet", texts);
    }

    [Fact]
    public void ExcelExportWithTheDefaultConfigurationIsAValidWorkbook()
    {
        using var provider = new ExcelExportSourceProvider<ConfigurationSystem>(db.NewContext().ConfigurationSystems, CancellationToken.None);
        provider.Write();
        var bytes = new MemoryStream();
        var buffer = new byte[4096];
        for (int read; (read = provider.Read(buffer, 0, buffer.Length)) > 0;)
            bytes.Write(buffer, 0, read);

        using var workbook = SpreadsheetDocument.Open(new MemoryStream(bytes.ToArray()), false);
        var errors = new OpenXmlValidator().Validate(workbook).Select(e => e.Description).ToList();
        Assert.True(errors.Count == 0, string.Join("\n", errors));
    }

    [Theory]
    [InlineData("Passholder")]
    [InlineData("Bell&Co")]
    public async Task VisitorPassIsFilledFromTheDocxTemplate(string lastName)
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "ClientApp", "build", "static_files");
        Directory.CreateDirectory(folder);
        using (var template = WordprocessingDocument.Create(Path.Combine(folder, "VisitorPass.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
        {
            template.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(
                new ProofError { Type = ProofingErrorValues.SpellStart },
                new Run(new Text("Pass of {{FirstName}} {{LastName}}, host {{HostLastName}}") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }),
                new ProofError { Type = ProofingErrorValues.SpellEnd })));
        }
        var visitId = await db.CreateVisitAsync(lastName, Today, Today.AddHours(1));
        var visitService = db.NewVisitService();
        var service = new DocumentTemplateService(new FileService(NullLogger<FileService>.Instance, db.NewContext()), visitService,
            NullLogger<DocumentTemplateService>.Instance, db.NewContext());

        var pass = await service.GetTemplateForVisitAsync(null, visitId, CultureInfo.InvariantCulture, "yyyy-MM-dd", DocumentTemplateTypeEnum.VisitorPass, typeof(ExportTexts));

        Assert.Equal(ResultCode.Success, pass.ResultCode);
        Assert.StartsWith("VisitorPass-", pass.Model.FileName);
        using var document = WordprocessingDocument.Open(new MemoryStream(pass.Model.FileValue), false);
        Assert.Equal($"Pass of Fay {lastName}, host Example", string.Join(" ", document.MainDocumentPart.Document.Body.InnerText.Split(" ", StringSplitOptions.RemoveEmptyEntries)));
        Assert.Empty(document.MainDocumentPart.Document.Descendants<ProofError>());

        var missingVisit = await service.GetTemplateForVisitAsync(null, Guid.NewGuid(), CultureInfo.InvariantCulture, "yyyy-MM-dd", DocumentTemplateTypeEnum.VisitorPass, typeof(ExportTexts));
        Assert.True(missingVisit.IsNotFound);
    }
}
