using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Service that manages the list of projects known by an application.
    /// This is basically the upstream of the project service, that manages operations at project level (i.e. oppening and closing projects).
    /// </summary>
    public interface IProjectRegistryService
    {
        /// <summary>
        /// Gets the known projects collection.
        /// </summary>
        IModelCollection<ProjectDescriptor> Projects { get; }

        /// <summary>
        /// Adds to the list a new project descriptor.
        /// </summary>
        /// <param name="descriptor">The project descriptor to be added.</param>
        void AddProject(ProjectDescriptor descriptor);

        /// <summary>
        /// Removes from the list a project descriptor.
        /// </summary>
        /// <param name="descriptor">The project descriptor to be removed.</param>
        void RemoveProject(ProjectDescriptor descriptor);

        /// <summary>
        /// Replaces a project descriptor by a new one,
        /// </summary>
        /// <param name="descriptor">The original project descriptor to be replaced.</param>
        /// <param name="newDescriptor">The new descriptor.</param>
        void ReplaceProject(ProjectDescriptor descriptor, ProjectDescriptor newDescriptor);
    }
}
