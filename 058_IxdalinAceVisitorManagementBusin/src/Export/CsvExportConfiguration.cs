namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
    /// <summary>
    /// If FieldSeparator is changed, add the new separator to SpecialCharacters too, or values
    /// containing it are written unquoted.
    /// </summary>
    public class CsvExportConfiguration : ExportConfiguration
    {
        /// <summary>
        /// Bytes for the loading data and waiting for upload. If the value is filled, the process of loading new data is paused
        /// </summary>
        public int MaxBufferSizeForWrite { get; set; } = 4000000;

        /// <summary>
        /// Characters that indicate that the value will be taken in quotation marks
        /// </summary>
        public char[] SpecialCharacters { get; set; } = new char[] { '"', '\r', '\n', ';' };

        /// <summary>
        /// The CSV field separator
        /// </summary>
        public char FieldSeparator { get; set; } = ';';

        /// <summary>
        /// End of line
        /// </summary>
        public string EndOfLine { get; set; } = "\r\n";

        public CsvExportConfiguration() { }

        /// <summary>
        /// Copies only the shared settings; buffer size, separator, special characters and line
        /// ending keep their defaults. IncludedFields and the delegates are shared, not cloned.
        /// </summary>
        public CsvExportConfiguration(ExportConfiguration exportConfiguration)
        {
            MaxSourceRowCount = exportConfiguration.MaxSourceRowCount;
            AllowHeaderRow = exportConfiguration.AllowHeaderRow;
            IncludedFields = exportConfiguration.IncludedFields;
            ConvertFieldValueToString = exportConfiguration.ConvertFieldValueToString;
            GetHeader = exportConfiguration.GetHeader;
        }
    }
}
