using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// Exports the project's BOM as shown (current template, grouping and language): Excel and
    /// Word fill the template file named after the BOM template's id from the export templates
    /// folder, CSV writes one line per entry. The chosen document links become extra columns.
    /// </summary>
    internal class BomExporter : BaseExporter, IBomExporter
    {
        private const string TemplatesFolder = "..\\Resources\\ExportTemplates";
        private const string NoLink = "--";

        private readonly IBomService _bomService;
        private readonly IProjectMetadataService _projectMetadataService;
        private readonly IOutputReportBuilderFactory _reportBuilderFactory;
        private readonly ItemPropertiesHandler<BomEntry> _propertiesHandler;

        public BomExporter(IBomService bomService, IProjectMetadataService projectMetadataService, IOutputReportBuilderFactory reportBuilderFactory,
            ItemPropertiesHandler<BomEntry> propertiesHandler, IConfiguration configuration, IErrorRegistry errorsRegistry,
            IOutputUserInteractionService outputUserInteractionService)
            : base(configuration, errorsRegistry, outputUserInteractionService)
        {
            _bomService = bomService;
            _projectMetadataService = projectMetadataService;
            _reportBuilderFactory = reportBuilderFactory;
            _propertiesHandler = propertiesHandler;
        }

        public int GetDocsToExportCount(BomExportMetadata exportMetadata, IEnumerable<BomDocumentToExport> documentTypes)
        {
            var chosen = documentTypes.Where(d => d.ToBeExported).ToList();
            return _bomService.Bom.Sum(entry => chosen.Count(d => DocumentLinkToExcelHandler.GetDocumentLink(entry, d.DocumentName) != NoLink));
        }

        public void ExportBom(BomExportMetadata exportMetadata, BomExportType exportType, Dictionary<string, string> documentTypesWithLongNames,
            IEnumerable<BomDocumentToExport> documentTypes)
        {
            var template = _bomService.CurrentTemplate;
            var outputFile = GetOutputFileName(_projectMetadataService.ProjectName, template.DisplayName, GetFileFilter(exportType));
            if (outputFile == null)
            {
                return;
            }

            var language = _bomService.SelectedLanguage.Key;
            var documents = documentTypes.Where(d => d.ToBeExported).Select(d => d.DocumentName).ToList();
            try
            {
                if (exportType == BomExportType.CSV)
                {
                    WriteCsv(outputFile, language, documents, documentTypesWithLongNames);
                }
                else
                {
                    WriteFromTemplate(outputFile, exportType, exportMetadata, language, documents);
                }

                OpenFile(outputFile);
            }
            catch (IOException ex)
            {
                ErrorsRegistry.Register(this, string.Format(Resources.FailedToSaveFile, outputFile), ex, ErrorTypes.SaveFailure, null, "Export");
            }
        }

        private static string GetFileFilter(BomExportType exportType)
        {
            switch (exportType)
            {
                case BomExportType.CSV:
                    return "CSV (*.csv)|*.csv";
                case BomExportType.RtfFile:
                    return Resources.WordFileExtension + " (*.docx)|*.docx";
                default:
                    return Resources.ExcelFileExtension + " (*.xlsx)|*.xlsx";
            }
        }

        private void WriteFromTemplate(string outputFile, BomExportType exportType, BomExportMetadata metadata, string language, List<string> documents)
        {
            var extension = exportType == BomExportType.RtfFile ? ".docx" : ".xlsx";
            var templateFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), TemplatesFolder, metadata.TemplateId + extension);
            var placeholders = (metadata.TargetPlaceholders ?? new[] { BomTemplatePlaceHolders.CTNValues, BomTemplatePlaceHolders.ProductDescriptionValues, BomTemplatePlaceHolders.QuantityValues })
                .Concat(documents.Select(d => "[" + d + "_Values]")).ToArray();
            using (var builder = exportType == BomExportType.RtfFile
                       ? _reportBuilderFactory.CreateWordDocumentBuilder(language, templateFile)
                       : _reportBuilderFactory.Create(language, Resources.RestGrouping, "Sheet1", templateFile))
            {
                builder.ReplacePlaceHolders(new Dictionary<string, string>
                {
                    { BomTemplatePlaceHolders.ProjectNameValue, _projectMetadataService.ProjectName },
                    { BomTemplatePlaceHolders.GenerationDateValue, DateTime.Now.ToShortDateString() },
                });
                var data = BomToGroupedOutputDataConverter.Convert(language, _bomService.BomView, _propertiesHandler);
                builder.WriteOutputData(data, _bomService.ActiveGroupings.Count(), BomTemplatePlaceHolders.GroupLevelValues,
                    BomTemplatePlaceHolders.GroupLevelIndex, BomTemplatePlaceHolders.ItemIndex, placeholders);
                builder.SaveTo(outputFile);
            }
        }

        private void WriteCsv(string outputFile, string language, List<string> documents, Dictionary<string, string> documentNames)
        {
            var columns = new[] { BomTemplatePlaceHolders.CTNValues, BomTemplatePlaceHolders.ProductDescriptionValues, BomTemplatePlaceHolders.QuantityValues }
                .Concat(documents.Select(d => "[" + d + "_Values]")).ToList();
            var text = new StringBuilder();
            text.AppendLine(string.Join(";", new[] { Resources.CTNHeader, Resources.DescriptionHeader, Resources.Quantity }
                .Concat(documents.Select(d => documentNames != null && documentNames.TryGetValue(d, out var name) ? name : d)).Select(Quote)));
            foreach (var entry in _bomService.BomView.Cast<BomEntry>())
            {
                text.AppendLine(string.Join(";", columns.Select(c => Quote(Convert.ToString(_propertiesHandler.GetPropertyValue(c, entry, language))))));
            }

            File.WriteAllText(outputFile, text.ToString(), Encoding.UTF8);
        }

        private static string Quote(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
