// ReSharper disable once CheckNamespace
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Exposes the tree's items and root node, and raises Disposing with plain EventArgs.
    /// </summary>
    public interface ITreeViewService
    {
        event EventHandler<EventArgs> Disposing;

        IEnumerable<Node> Items { get; }

        Node Root { get; }
    }
}
