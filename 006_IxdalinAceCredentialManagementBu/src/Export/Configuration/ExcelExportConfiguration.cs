/*
 * Excel-specific export settings on top of the shared configuration: a default column width, the
 * worksheet name and optional widths for each column.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export.Configuration
{
    public class ExcelExportConfiguration : ExportConfiguration
    {
        public int DefaultColumnWidth { get; set; } = 25;

        public ExcelExportConfiguration()
        {
        }

        /// <summary>
        /// Copies the shared settings. SheetName keeps its default and ColumnsWidth stays unset.
        /// </summary>
        public ExcelExportConfiguration(ExportConfiguration exportConfiguration)
        {
            MaxSourceRowCount = exportConfiguration.MaxSourceRowCount;
            AllowHeaderRow = exportConfiguration.AllowHeaderRow;
            IncludedFields = exportConfiguration.IncludedFields;
            ConvertFieldValueToString = exportConfiguration.ConvertFieldValueToString;
            GetHeader = exportConfiguration.GetHeader;
        }

        public string SheetName { get; set; } = "Sheet1";
        /// <summary>
        /// Widths by column position, in the order of the exported properties; when null every
        /// column gets DefaultColumnWidth.
        /// </summary>
        public int[] ColumnsWidth { get; set; }
    }
}
