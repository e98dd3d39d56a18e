using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using FilterItems = System.Collections.Generic.List<(string filterMask, string filterDescriptionFormatString)>;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Builds the file dialog filter for <see cref="FileDialog"/> and its derived types - like <see cref="OpenFileDialog"/>. 
    /// For more details see <see cref="FileDialog.Filter"/>
    /// </summary>
    public class FileDialogFilterBuilder
    {
        /// <summary>
        /// File mask prefix like "*.[...]" -> "*.txt"
        /// </summary>
        [NotNull] public const string FilterMaskPrefix = "*.";

        /// <summary>
        /// Filter file mask includes all files.
        /// </summary>
        [NotNull] public const string AllFilesFilterMask = "*.*";

        /// <summary>
        /// Separator for file types in filter.
        /// </summary>
        [NotNull] public const string FilterMaskDelimiter = ";";

        /// <summary>
        /// Delimiter between filter items in filter.
        /// </summary>
        [NotNull] private const string FilterItemsDelimiter = "|";

        #region Public Methods and Operators

        /// <summary>
        /// Add file dialog filter item.
        /// </summary>
        /// <param name="filterMask">File mask.</param>
        /// <param name="filterDescriptionFormatString">Filter description format string.</param>
        public void AddFilterItem([NotNull] string filterMask, [NotNull] string filterDescriptionFormatString) {
            // Items appear in the filter in the order they were added. Duplicates are kept.
            this.filterItems.Add((filterMask, filterDescriptionFormatString));
        }

        /// <summary>
        /// Clears the filter items.
        /// </summary>
        public void ClearFilterItems() {
            this.filterItems.Clear();
        }

        /// <summary>
        /// Builds the file dialog filter from the added filter items.
        /// </summary>
        /// <returns>The filter string.</returns>
        [NotNull]
        public string BuildFileDialogFilter() {
            // With no items the result is an empty string, not a lone delimiter.
            if (this.filterItems.Count == 0) {
                return string.Empty;
            }
            // Adding ("*.txt", "Text files ({0})") and then ("*.*", "All files ({0})") gives "Text
            // files (*.txt)|*.txt|All files (*.*)|*.*".
            return string.Join(FilterItemsDelimiter, this.filterItems.Select(GetSingleItemFilterString));
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Gets the single item filter string.
        /// </summary>
        /// <param name="filterItem">The filter item.</param>
        /// <returns>Filter string for the individual item.</returns>
        [NotNull]
        private static string GetSingleItemFilterString((string filterMask, string filterDescriptionFormatString) filterItem) {
            // The description is a composite format string in which {0} becomes the mask. Any
            // other literal brace must be doubled, or string.Format throws FormatException.
            // Several patterns go in one mask, joined by FilterMaskDelimiter.
            return string.Format(filterItem.filterDescriptionFormatString, filterItem.filterMask) +
                FilterItemsDelimiter + filterItem.filterMask;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The filter items.
        /// </summary>
        [NotNull] private readonly FilterItems filterItems = new FilterItems();

        #endregion
    }
}
