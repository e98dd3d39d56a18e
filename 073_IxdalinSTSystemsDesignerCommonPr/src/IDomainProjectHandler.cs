using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Specify the interface to be implemented by class providing functionality to open projects.
    /// </summary>
    /// <remarks>
    /// The implementation must be stateful. The methods are guaranteed to be called in the following sequences:
    /// <list type="number">
    /// <item><see cref="CreateEmpty"/> or <see cref="LoadContent"/></item>
    /// <item><see cref="InitLoaded"/></item>
    /// <item>Use (<see cref="SaveContent"/> or others)</item>
    /// <item>Repeat</item>
    /// </list>
    /// </remarks>
    public interface IDomainProjectHandler
    {
        /// <summary>
        /// Gets the header of the assumed project file.
        /// </summary>
        /// <remarks>
        /// This is required to be a <c>get</c> property and not a <c>set</c> only property because the method <see cref="LoadContent"/> could actually not setting it and, therefore, the AppCore cannot rely on it.
        /// </remarks>
        ProjectFileHeader Header { get; }

        /// <summary>
        /// Gets the native representation of the domain model.
        /// </summary>
        object ModelRepresentation { get; }

        /// <summary>
        /// Gets the native representation of the domain output model.
        /// </summary>
        /// <remarks>
        /// In addition to the base <see cref="IDomainProjectHandler.ModelRepresentation"/> (i.e. input), this contains also the result of the distribution of the devices.
        /// </remarks>
        object ModelOutputRepresentation { get; }

        /// <summary>
        /// Gets whether the domain model contains errors or not
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// Gets whether the project has unsaved changes and needs to be saved.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Test whether the assumed project format version is supported and this is the right domain handler.
        /// </summary>
        /// <param name="header">The project file header which contains the metadata of the format version and handler.</param>
        /// <returns>
        /// <c>true</c> if this handler can open the format version present in the project header; otherwise, <c>false</c>.
        /// </returns>
        bool CanHandle(ProjectFileHeader header);

        /// <summary>
        /// Generates a project handler capable of creating new projects.
        /// </summary>
        /// <param name="project">The project.</param>
        void CreateEmpty(Project project);

        /// <summary>
        /// Generates an empty project, including all the metadata that are generated with it.
        /// </summary>
        /// <param name="project">The project.</param>
        void CreateNew(Project project);

        /// <summary>
        /// Saves the project content (the header can only be saved through this call).
        /// A project handler has to provide the way to save into different entities (typically provide a complete path), and by injecting an handler implementation which receives a string with the full path of the new returns a Stream object that can be written and returns a boolean indicating operation success.
        /// </summary>
        /// <param name="streamAccessor">A method that returns a Stream object, and which can receive a string with the full path from a Stream entity.</param>
        void SaveContent(System.Func<string, Stream> streamAccessor);

        /// <summary>
        /// Loads the native model representation of a project (without initializing non native representation).
        /// </summary>
        /// <param name="streamAccessor">A method that provides a stream on demand.</param>
        void LoadContent(System.Func<string, Stream> streamAccessor);

        /// <summary>
        /// Generates a project handler providing opened project specific functionality.
        /// </summary>
        /// <param name="project">The project.</param>
        void InitLoaded(Project project);
    }
}
