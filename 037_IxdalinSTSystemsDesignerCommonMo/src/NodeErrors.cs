namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The committed model errors of one node (kept up to date by the model error register).
    /// </summary>
    public class NodeErrors
    {
        private readonly Node _node;

        public NodeErrors(Node node)
        {
            _node = node;
        }

        public event EventHandler ErrorsChanged;

        public List<ErrorEntry> ErrorsList { get; } = new List<ErrorEntry>();

        /// <summary>
        /// Gets a value indicating whether the node has an entry of error severity.
        /// </summary>
        public bool HasErrors => ErrorsList.Any(e => e.IsError);

        /// <summary>
        /// Gets a value indicating whether the node or a child in its scope has an entry of error severity.
        /// </summary>
        public bool HasInScopedErrors
        {
            get
            {
                if (HasErrors)
                {
                    return true;
                }

                var helper = _node.RuntimeContext?.Helper;
                return helper != null && helper.GetInScopeChildren(_node).Any(n => n != _node && n.Errors.HasErrors);
            }
        }

        public bool HasPropertyErrors(string propertyId)
        {
            return ErrorsList.Any(e => e.PropertyId == propertyId);
        }

        public void Clear()
        {
            ErrorsList.Clear();
            RaiseErrorsChanged();
        }

        public void RaiseErrorsChanged()
        {
            ErrorsChanged?.Invoke(_node, EventArgs.Empty);
        }
    }
}
