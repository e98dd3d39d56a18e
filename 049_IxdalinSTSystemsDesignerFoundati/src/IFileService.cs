using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// File Service to be exposed
    /// </summary>
    public interface IFileService
    {
        /// <summary>Creates a file for the given name</summary>
        /// <param name="name">The name</param>
        /// <param name="fileMode">File mode to be used</param>
        /// <param name="fileAccess">File access mode to be used</param>
        /// <returns>The new file stream</returns>
        Stream Create(string name, FileMode fileMode, FileAccess fileAccess);

        /// <summary>Create a file stream handler for the given name
        /// The responsibility is left for the caller to manage the scope.
        /// </summary>
        /// <param name="name">The name</param>
        /// <param name="fileMode">File mode to be used</param>
        /// <param name="fileAccess">File access mode to be used</param>
        /// <returns>The new file stream</returns>
        IStreamHandler CreateStreamHandler(string name, FileMode fileMode, FileAccess fileAccess);

        /// <summary>
        /// Moves a source file to destination file
        /// </summary>
        /// <param name="source">source file</param>
        /// <param name="destination">destination file</param>
        void Move(string source, string destination);

        /// <summary>
        /// Deletes the source file if exists
        /// </summary>
        /// <param name="source">source file path</param>
        void Delete(string source);
    }
}
