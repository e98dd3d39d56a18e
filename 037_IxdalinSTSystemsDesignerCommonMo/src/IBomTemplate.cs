namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A view of the bill of materials: which nodes it lists, which columns it shows and how it is exported.
    /// </summary>
    public interface IBomTemplate
    {
        string Id { get; }

        string DisplayName { get; }

        BomExportType[] ExportTypes { get; }

        BomExportMetadata ExportMetadata { get; }

        BomType Type { get; }

        bool SupportsGrouping { get; }

        bool SupportsMultipleExportFormats { get; }

        bool SupportsDocumentExport { get; }

        bool Filter(Node node);

        bool FilterColumn(string columnId);
    }
}
