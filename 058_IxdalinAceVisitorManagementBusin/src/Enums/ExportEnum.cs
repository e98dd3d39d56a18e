namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// An enum for work with ExportType
    /// </summary>
    /// <filterpriority>1</filterpriority>
    public enum ExportEnum
    {
        /// <summary>
        /// Export output formats; values are implicit, so reordering changes their numbers.
        /// </summary>
        ExportToExcel,

        ExportToCSVSemicolonDelimited,

        ExportToCSVCommaDelimited
    }
}
