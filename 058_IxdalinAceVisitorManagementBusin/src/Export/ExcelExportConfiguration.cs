/*
 * Adds Excel settings to the shared export options: a width used for every column, optional widths
 * per column and the worksheet name, all read by ExcelExportSourceProvider when it writes the
 * sheet.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
    public class ExcelExportConfiguration : ExportConfiguration
    {
        public int DefaultColumnWidth { get; set; } = 25;

        public ExcelExportConfiguration() { }

        /// <summary>
        /// Copies only the shared settings; DefaultColumnWidth and SheetName keep their defaults,
        /// and ColumnsWidth stays unset.
        /// </summary>
        public ExcelExportConfiguration(ExportConfiguration exportConfiguration)
        {
            MaxSourceRowCount = exportConfiguration.MaxSourceRowCount;
            AllowHeaderRow = exportConfiguration.AllowHeaderRow;
            IncludedFields = exportConfiguration.IncludedFields;
            ConvertFieldValueToString = exportConfiguration.ConvertFieldValueToString;
            GetHeader = exportConfiguration.GetHeader;
        }

        public string? SheetName { get; set; } = "Sheet1";
        /// <summary>
        /// Indexed by the position of each exported field; when null, every column gets
        /// DefaultColumnWidth.
        /// </summary>
        public int[]? ColumnsWidth { get; set; }
    }
}
