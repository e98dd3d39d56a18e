using System.Reflection;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
    public class ExportConfiguration
    {
        /// <summary>
        /// Rows fetched per database round trip, not a cap on the total. Exports keep paging until
        /// a page comes back empty.
        /// </summary>
        public int MaxSourceRowCount { get; set; } = 1000;

        /// <summary>
        /// Receive fields of entity
        /// </summary>
        public IEnumerable<string>? IncludedFields { get; set; }

        /// <summary>
        /// It allows you to record a fields' headers 
        /// </summary>
        public bool AllowHeaderRow { get; set; } = true;

        /// <summary>
        /// Event for data conversion
        /// </summary>
        public Func<object?, PropertyInfo, string?>? ConvertFieldValueToString { get; set; }

        /// <summary>
        /// Returns the header text for a field name
        /// </summary>
        public Func<string, string>? GetHeader { get; set; }
    }
}
