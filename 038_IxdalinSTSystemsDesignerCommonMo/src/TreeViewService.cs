namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The model tree as the tree view shows it: the root and, depth first, every node reached
    /// through tree interfaces below an expanded node. The list is rebuilt after each committed
    /// transaction that changed nodes, connections or the IsExpanded flag.
    /// </summary>
    public class TreeViewService : ITreeViewService, IRuntimeCommitObserver, INavigationalView, IDisposable
    {
        private const string IsExpandedProperty = "IsExpanded";

        private readonly IRuntime _runtime;
        private List<Node> _items;
        private bool _disposed;

        public TreeViewService(IRuntime runtime)
        {
            _runtime = runtime;
        }

        public event EventHandler<EventArgs> Disposing;

        public IEnumerable<Node> Items => _items ?? (_items = Build());

        public Node Root => _runtime.Root;

        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            ArgumentChecker.ThrowIfNullFast(transaction);
            var changes = transaction.Context.Changes.History;
            if (_items == null || changes.Any(c => c is RuntimeChangeNode || c is RuntimeChangeConnection
                                                   || (c is RuntimeChangeProperty p && p.PropertyId == IsExpandedProperty)))
            {
                _items = Build();
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Disposing?.Invoke(this, EventArgs.Empty);
        }

        private List<Node> Build()
        {
            var result = new List<Node>();
            if (Root != null)
            {
                AddWithChildren(Root, result);
            }

            return result;
        }

        private static void AddWithChildren(Node node, List<Node> result)
        {
            result.Add(node);
            if (!node.PropertyBag.GetProperty<bool>(IsExpandedProperty))
            {
                return;
            }

            // children hang on the tree interfaces that point up from the node
            foreach (var child in node.Connections.Values
                         .Where(c => !c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.IsTree)
                         .SelectMany(c => c.Nodes))
            {
                AddWithChildren(child, result);
            }
        }
    }
}
