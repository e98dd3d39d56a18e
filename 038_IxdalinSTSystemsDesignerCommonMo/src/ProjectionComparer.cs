/*
 * Orders projection items. The service's sort definitions are applied in sequence, each comparing
 * cached values taken from the items' ComparableNode, and the first non-zero result decides. When
 * all are equal, or none are active, structure decides: nodes before groups, then node order, then
 * unique id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp 
{
    /// <summary>
    /// Comparer for sorting of data projection
    /// </summary>
    internal class ProjectionComparer : IComparer<ProjectionItem> 
    {
        private readonly DataProjectionService _service;

        public ProjectionComparer(DataProjectionService service)
        {
            this._service = service;
        }

        public int Compare(ProjectionItem x, ProjectionItem y)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }
            if (y == null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            if (this._service.Sorting.Count > 0)
            {
                var xNode = x.ComparableNode;
                var yNode = y.ComparableNode;

                foreach (var sortDef in this._service.Sorting)
                {
                    var def = sortDef.Definition.Definition;

                    ProjectionPropertyDescriptor xValue;
                    // TryGetValue leaves the descriptor null when the key is missing, so an absent
                    // value reaches the definition's comparer as null.
                    xNode.Values.TryGetValue(sortDef, out xValue);
                    ProjectionPropertyDescriptor yValue;
                    yNode.Values.TryGetValue(sortDef, out yValue);

                    var xCached = xValue == null ? null : xValue.CachedValue;
                    var yCached = yValue == null ? null : yValue.CachedValue;
                    var compare = def.Comparer.Compare(sortDef.Definition.Definition, this._service.LanguageCode, xCached, yCached);
                    if (compare != 0)
                    {
                        // A descending definition negates the result. For example, 1 becomes -1,
                        // so the larger value sorts first.
                        return sortDef.IsAscending ? compare : -compare;
                    }
                }
            }

            var xNodeOrder = this.GetNodeOrder(x, out var isXGroup);
            var yNodeOrder = this.GetNodeOrder(y, out var isYGroup);

            if (isXGroup ^ isYGroup)
            {
                // bool.CompareTo puts false before true. With x a node and y a group, the result
                // is -1, so nodes precede groups.
                return isXGroup.CompareTo(isYGroup);
            }

            // Nodes compare by their order. A group uses its attached node's order; groups with an
            // attached node come before groups without one, and among those the unique id decides.
            if (xNodeOrder != null && yNodeOrder != null)
            {
                return xNodeOrder.Order.CompareTo(yNodeOrder.Order);
            }
            if ((xNodeOrder == null) != (yNodeOrder == null))
            {
                return xNodeOrder != null ? -1 : 1;
            }

            // The unique id is the last tiebreaker, so two distinct items don't compare equal
            // here.
            return x.UniqueId.CompareTo(y.UniqueId);
        }

        private ProjectionNode GetNodeOrder(ProjectionItem x, out bool isGroup)
        {
            if (x is ProjectionNode node)
            {
                isGroup = false;
                return node;
            }

            isGroup = true;
            // An item that is neither a ProjectionNode nor a ProjectionGroup throws
            // InvalidCastException.
            return ((ProjectionGroup)x).AttachedNode;
        }
    }
}
