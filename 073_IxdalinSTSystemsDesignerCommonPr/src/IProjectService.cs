using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Service to manage opened projects.
    /// </summary>
    public interface IProjectService
    {
        /// <summary>
        /// Gets the collection of currently opened projects.
        /// </summary>
        /// <value>
        /// The open projects.
        /// </value>
        IModelCollection<Project> OpenedProjects { get; }

        /// <summary>
        /// Gets the collection of currently opening projects.
        /// </summary>
        IModelCollection<Project> OpeningProjects { get; }

        /// <summary>
        /// Creates a new new project.
        /// </summary>
        /// <param name="domainProjectHandler">The domain project handler.</param>
        void CreateNew(IDomainProjectHandler domainProjectHandler);

        /// <summary>
        /// Opens the project in the provided descriptor.
        /// </summary>
        /// <param name="projectDescriptor">The project descriptor to open.</param>
        /// <remarks>
        /// If the file is already opened, information about it is raised.
        /// Otherwise, the project is opened and added to the collection of opened projects.
        /// Exceptions raised during file opening are handled by the user interface.
        /// </remarks>
        void Open(ProjectDescriptor projectDescriptor);

        /// <summary>
        /// Opens the project in the provided file path.
        /// </summary>
        /// <param name="filePath">The file path of the project to open.</param>
        /// <remarks>
        /// If the file is already opened, information about it is raised.
        /// Otherwise, the project is opened and added to the collection of opened projects.
        /// Exceptions raised during file opening are handled by the user interface.
        /// </remarks>
        void Open(string filePath);

        /// <summary>
        /// Displays a dialog to let the user open a project.
        /// </summary>
        /// <remarks>
        /// This method just uses a UI prompt to ask for the project path and then calls the <see cref="Open(string)"/> method with the selected path.
        /// </remarks>
        void Open();

        /// <summary>
        /// Displays a dialog to let the user import a project
        /// </summary>
        /// <returns>The imported project</returns>
        Task<Project> Import();

        /// <summary>
        /// Closes the provided project.
        /// </summary>
        /// <param name="project">The project to close.</param>
        /// <returns>Whether the project was actually closed or not</returns>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">The provided project is not opened.</exception>
        Task<bool> Close(Project project);

        /// <summary>
        /// Tries to close all projects.
        /// </summary>
        /// <returns>Whether all projects were actually closed or not</returns>
        Task<bool> CloseAll();

        /// <summary>
        /// Saves the provided project.
        /// Invoking this method raises the event to change the foreground to the saved project.
        /// </summary>
        /// <param name="project">The project to save.</param>
        /// <param name="saveAs">Saves project in other place.</param>
        /// <returns>
        ///   <c>true</c> if operation succeded; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">The provided project is not opened.</exception>
        bool Save(Project project, bool saveAs);

        /// <summary>
        /// Duplicates the provided project.
        /// </summary>
        /// <param name="projectDescriptor">The descriptor of the project to duplicate.</param>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">The project associated to the provided project is not opened.</exception>
        void Duplicate(ProjectDescriptor projectDescriptor);

        /// <summary>
        /// Closes the provided project and deletes its file.
        /// </summary>
        /// <param name="projectDescriptor">The project file descriptor.</param>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">The provided project is not opened.</exception>
        void Delete(ProjectDescriptor projectDescriptor);

        /// <summary>
        /// Renames the provided project.
        /// </summary>
        /// <param name="projectDescriptor">The project to rename.</param>
        /// <param name="newProjectName">The new project name.</param>
        /// <param name="confirmRequired">The "Rename project confirmation" prompt is shown unless confirmRequired is false.</param>
        /// <returns><c>true</c> if the renaming was successful, <c>false</c> otherwise</returns>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">The provided project is not opened.</exception>
        Task<bool> Rename(ProjectDescriptor projectDescriptor, string newProjectName, bool confirmRequired = true);

        /// <summary>
        /// Changes the description of the provided project
        ///  <exception cref="System.Collections.Generic.KeyNotFoundException">The provided project is not opened.</exception>
        /// </summary>
        /// <param name="projectDescriptor">The project to change.</param>
        /// <param name="newDescription">The new project description</param>
        void ChangeDescription(ProjectDescriptor projectDescriptor, string newDescription);
    }
}
