/*
 * A leaf row in a data projection that wraps one Node, holds a value descriptor for each
 * projection property, and exposes the node's error and availability state.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    public class ProjectionNode : ProjectionItem
    {
        public ProjectionNode(Node node, IDataProjectionService service, long uniqueId) : base(service, uniqueId)
        {
            this.Node = node;
        }

        public Dictionary<ProjectionPropertyDefinition, ProjectionPropertyDescriptor> Values { get; } = new Dictionary<ProjectionPropertyDefinition, ProjectionPropertyDescriptor>();

        public override bool IsGroup
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A node is its own comparable node; the setter discards any value assigned to it.
        /// </summary>
        public override ProjectionNode ComparableNode
        {
            get
            {
                return this;
            }

            set
            {
            }
        }

        public Node Node { get; }

        public bool IsAvailable { get; set; }

        public bool HasErrors
        {
            get
            {
                // This reads the node's in-scope errors on every access; because there is no
                // backing field, RaiseHasErrorsChanged must be called after the errors change for
                // listeners to refresh.
                return this.Node.Errors.HasInScopedErrors;
            }
        }

        public long Order { get; set; }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void RaiseHasErrorsChanged()
        {
            this.RaisePropertyChanged(nameof(this.HasErrors));
        }

        public override string ToString()
        {
            // The display text is the wrapped node's text.
            return this.Node.ToString();
        }
    }
}
