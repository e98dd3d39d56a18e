using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Represents the metadata service of the current project.
    /// </summary>
    public interface IProjectMetadataService
    {
        /// <summary>
        /// The event raised whenever the metadata of the current project are changed.
        /// </summary>
        event EventHandler<EventArgs<ProjectMetadataChanges>> MetadataChanged;

        /// <summary>
        /// Gets the name of the current project.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Gets the description of the current project.
        /// </summary>
        string ProjectDescription { get; }

        /// <summary>
        /// Tries to change the name of the current project.
        /// Once called, <see cref="MetadataChanged"/> method will be raised notifying the new value.
        /// </summary>
        /// <param name="name">The name of the project.</param>
        /// <returns>Whether the name was changed.</returns>
        bool TryChangeProjectName(string name);

        /// <summary>
        /// Changes the description of the current project.
        /// Once called, <see cref="MetadataChanged"/> method will be raised notifying the new value.
        /// </summary>
        /// <param name="description">The description of the project.</param>
        void ChangeProjectDescription(string description);
    }
}
