using System;
using System.Diagnostics.CodeAnalysis;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    
    /// <summary>
    /// Mirrors the descriptor of one project and raises MetadataChanged with flags that say which
    /// fields changed.
    /// </summary>
    internal class ProjectMetadataService : IProjectMetadataService
    {
        private ProjectDescriptor _projectDescriptor;

        private readonly IProjectService _projectService;

        #region Constructors and destructor

        
        /// <summary>
        /// The subscription is never removed, so the project keeps this instance alive.
        /// </summary>
        public ProjectMetadataService(IProjectService projectService, Project project)
        {
            _projectDescriptor = project.Descriptor;
            project.DescriptorChanged += OnDescriptorChanged;

            _projectService = projectService;
        }

        #endregion

        /// <summary>
        /// Called when descriptor of any project is changed
        /// </summary>
        public event EventHandler<EventArgs<ProjectMetadataChanges>> MetadataChanged = delegate { };

        /// <summary>
        /// Gets the name of the opened project
        /// </summary>
        /// <returns>The name of the project.</returns>
        
        public string ProjectName => _projectDescriptor?.Name;

        /// <summary>
        /// Gets the description of the opened project
        /// </summary>
        /// <returns>The description of the project.</returns>
        
        public string ProjectDescription => _projectDescriptor?.Details;

        /// <summary>
        /// Saves the description.
        /// </summary>
        /// <param name="description">The description to save.</param>
        
        public void ChangeProjectDescription(string description)
        {
            _projectService.ChangeDescription(_projectDescriptor, description);
        }

        /// <summary>
        /// Sets the name of the opened project
        /// </summary>
        /// <param name="name">The new project name.</param>
        /// <returns>
        /// Whether the project was actually renamed true/false
        /// </returns>
        
        public bool TryChangeProjectName(string name)
        {
            // Empty names are rejected too, but they are still reported as ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            var canRename = false;
            if (_projectDescriptor.Name != name)
            {
                // Blocks on the task's Result, and any task exception surfaces as an
                // AggregateException.
                canRename = _projectService.Rename(_projectDescriptor, name, false).Result;
            }

            return canRename;
        }

        private void OnDescriptorChanged(object sender, EventArgs<ProjectDescriptor> e)
        {
            // The old descriptor is kept so the fields can be compared. The event fires even when
            // no fields changed, with the flags left at None.
            var oldDescriptor = _projectDescriptor;
            _projectDescriptor = e.Value;

            var changes = ProjectMetadataChanges.None;

            if (oldDescriptor.Name != _projectDescriptor.Name)
            {
                changes |= ProjectMetadataChanges.Name;
            }

            if (oldDescriptor.Details != _projectDescriptor.Details)
            {
                changes |= ProjectMetadataChanges.Description;
            }

            MetadataChanged(this, new EventArgs<ProjectMetadataChanges>(changes));
        }
    }
}
