using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Excel reader services.
    /// </summary>
    public interface IExcelReader
    {
        /// <summary>
        /// Reader the excel entries from the file.
        /// </summary>
        /// <typeparam name="T">type of the excel.</typeparam>
        /// <param name="filePath">physical file path.</param>
        /// <param name="options">excel reader options based the file.</param>
        /// <returns>List of file entries in the given type.</returns>
        IEnumerable<T> Read<T>(string filePath, ExcelReaderOptions options) where T : class, new();
    }
}
