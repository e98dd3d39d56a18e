namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Provides capabilities of read/write projects with a specific assumed file extension.
    /// </summary>
    /// <remarks>
    /// Specific actions that are linked to the functionality offered by the <see cref="IDomainProjectHandler"/> cannot be defined as they will depend on the format specific to the new entity the <see cref="IDomainProjectHandler"/> is handling.
    /// </remarks>
    public interface IProjectFileHandler
    {
        /// <summary>
        /// Gets the assumed project files extension.
        /// </summary>
        string ProjectFileExtension { get; }

        /// <summary>
        /// Gets the default folder for saving project files.
        /// </summary>
        string DefaultFolder { get; }

        /// <summary>
        /// Loads the project content of the provided file according to <see cref="IDomainProjectHandler"/> capabilities.
        /// </summary>
        /// <param name="filePath">The full path of the project file to be loaded.</param>
        /// <returns>The <see cref="IDomainProjectHandler"/> loaded, or <c>null</c> if the handler was not able to load the project.</returns>
        IDomainProjectHandler Load(string filePath);

        /// <summary>
        /// Saves the project content of the provided file according to <see cref="IDomainProjectHandler"/> capabilities.
        /// </summary>
        /// <param name="filePath">The full path of the project file to be saved.</param>
        /// <param name="handler">The <see cref="IDomainProjectHandler"/> to store to the file.</param>
        /// <returns><c>true</c> if the project was saved successfully; otherwise, <c>false</c>.</returns>
        bool Save(string filePath, IDomainProjectHandler handler);

        /// <summary>
        /// Duplicates the project in the provided full path to the destination file path.
        /// </summary>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="destinationFilePath">The destination file path.</param>
        /// <returns><c>true</c> if the project file was duplicated successfully; otherwise, <c>false</c>.</returns>
        bool Duplicate(string sourceFilePath, string destinationFilePath);

        /// <summary>
        /// Removes the project file in the provided full path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns><c>true</c> if the project file was removed successfully; otherwise, <c>false</c>.</returns>
        bool Remove(string filePath);

        /// <summary>
        /// Renames the project.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="newFileName">The new file name (without extension).</param>
        /// <returns>
        /// The new file name (with extension).
        /// </returns>
        string RenameFile(string filePath, string newFileName);

        /// <summary>
        /// Determines whether the file is older or equal than the version provided.
        /// </summary>
        /// <param name="comparedVersion">The compared version.</param>
        /// <param name="fileVersion">The file's version</param>
        /// <returns>
        ///  <c>true</c> if the provided <paramref name="fileVersion"/> is older or equal than the provided <paramref name="comparedVersion"/>; otherwise, <c>false</c>.
        /// </returns>
        bool IsFileOlderOrEqualThanVersion(string comparedVersion, out string fileVersion);
    }
}
