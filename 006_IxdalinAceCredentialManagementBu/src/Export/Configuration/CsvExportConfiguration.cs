/*
 * CSV-specific export settings on top of the shared configuration: the cap on unread bytes held in
 * memory, the characters that force a field to be quoted, the field separator and the line ending.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export.Configuration
{
    public class CsvExportConfiguration : ExportConfiguration
    {
        public int MaxBufferSizeForWrite { get; set; } = 4_000_000;
        public char[] SpecialCharacters { get; set; } = new char[] { '"', '\r', '\n', ';' };
        public char FieldSeparator { get; set; } = ';';
        public string EndOfLine { get; set; } = "\r\n";

        public CsvExportConfiguration()
        {
        }

        /// <summary>
        /// Copies the shared settings; the CSV-specific ones keep their defaults.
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
