namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Exports the bill of materials of the current template to a file, with the product
    /// documents chosen for export.
    /// </summary>
    public interface IBomExporter
    {
        /// <summary>
        /// Gets how many documents the export will add for the chosen document types.
        /// </summary>
        int GetDocsToExportCount(BomExportMetadata exportMetadata, IEnumerable<BomDocumentToExport> documentTypes);

        void ExportBom(
            BomExportMetadata exportMetadata,
            BomExportType exportType,
            Dictionary<string, string> documentTypesWithLongNames,
            IEnumerable<BomDocumentToExport> documentTypes);
    }
}
