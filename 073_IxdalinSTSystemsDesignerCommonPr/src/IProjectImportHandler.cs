using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Provides capabilities to import projects with a specific assumed file extension.
    /// </summary>
    public interface IProjectImportHandler
    {
        /// <summary>
        /// Gets the name of the feature.
        /// </summary>
        /// <returns>The name of the feature.</returns>
        string GetFeatureName();

        /// <summary>
        /// Gets the assumed project files extension.
        /// </summary>
        /// <returns>The file extension of the project.</returns>
        string GetFileExtension();

        /// <summary>
        /// Determines whether the project file in the provided path can be imported.
        /// </summary>
        /// <param name="path">The path of the file to import.</param>
        /// <returns>True if the project can be imported, else false.</returns>
        bool CanHandle(string path);

        /// <summary>
        /// Imports the specified project.
        /// </summary>
        /// <param name="path">The project path.</param>
        /// <returns>The imported project.</returns>
        Project Handle(string path);

        /// <summary>
        /// Sets the progress reporter.
        /// </summary>
        /// <param name="progressReporter">The progress reporter.</param>
        void SetProgressReporter(IProgressReporter progressReporter);

        /// <summary>
        /// Determines whether the template file is older than a specific version provided
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="fileVersion">The file version.</param>
        /// <returns>If the projects file is older than the specific version</returns>
        bool IsTemplateFileOlderThanVersion(string version, string fileVersion);
    }
}
