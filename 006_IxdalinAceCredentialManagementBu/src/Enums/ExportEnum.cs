namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Selects the file format and, for the CSV variants, the field delimiter of a person export.
    /// </summary>
    public enum ExportEnum
    {
        ExportToExcel,
        ExportToCSVSemicolonDelimited,
        ExportToCSVCommaDelimited,

        /// <summary>
        /// Name the export file naming uses for the Excel export
        /// </summary>
        XLSX = ExportToExcel
    }
}
