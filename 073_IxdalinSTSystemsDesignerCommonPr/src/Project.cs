using System;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Represents the opened state of a project
    /// </summary>
    public class Project
    {
        /// <summary>
        /// Backing field so the setter can compare references and raise DescriptorChanged only on a
        /// real swap.
        /// </summary>
        private ProjectDescriptor _descriptor;

        /// <summary>
        /// The event raised when the descriptor is changed
        /// </summary>
        public event EventHandler<EventArgs<ProjectDescriptor>> DescriptorChanged = delegate { };

        /// <summary>
        /// Gets or sets the descriptor of the project file. Can be <c>null</c> if the project has never been saved.
        /// </summary>
        public ProjectDescriptor Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                // Reference comparison: assigning the same instance raises nothing, while an equal
                // but distinct copy still notifies.
                if (!ReferenceEquals(_descriptor, value))
                {
                    _descriptor = value;
                    // Handlers receive the new value, which may be null; the event has an empty
                    // default handler, so no null check is needed.
                    DescriptorChanged(this, new EventArgs<ProjectDescriptor>(_descriptor));
                }
            }
        }

        /// <summary>
        /// Gets or sets the project lifetime scope handler.
        /// </summary>
        public ILifetimeScopeHandler LifetimeScopeHandler { get; set; }

        /// <summary>
        /// Gets or sets the domain project handler.
        /// </summary>
        public IDomainProjectHandler DomainProjectHandler { get; set; }
    }
}
