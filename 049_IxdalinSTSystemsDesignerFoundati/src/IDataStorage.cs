using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Intent of this interface is to provide a standard 
    /// 
    /// Storage service that shall be used across the current application
    /// </summary>
    public interface IDataStorage
    {
        /// <summary>
        /// Gets or sets the package folder.
        /// Location where the solution is stored
        /// </summary>
        /// <value>Name of the package folder</value>
        string PackageFolder { get; set; }

        /// <summary>
        /// Returns a Stream object based on the filename
        /// </summary>
        /// <param name="filename">File name</param>
        /// <returns>returns the stream object</returns>
        Stream this[string filename] { get; }

        /// <summary>
        /// Saves and resets the changes into the file system
        /// </summary>
        void Save();

        /// <summary>
        /// Delete the existing files if any
        /// </summary>
        void Reset();
    }
}
