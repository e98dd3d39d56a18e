/*
 * Flattens a Node and its descendants into one list for a tree view, walking depth-first down to
 * the depth given as the binding parameter. Calculated nodes are dropped together with their
 * subtrees. Children whose scope is "Panel interfaces" or "Hidden" are skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class TreeViewItemsConverter : IValueConverter
    {
        private readonly List<string> _hiddenScopes = new List<string> { "Panel interfaces", "Hidden" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Node node = value as Node;
            if (node == null)
            {
                return new List<Node>();
            }

            // A null parameter means depth 0, which returns just the node itself. A non-numeric
            // parameter makes int.Parse throw.
            int depth = int.Parse(parameter?.ToString() ?? "0");

            return GetTreeViewChildren(node, 0, depth).ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private IEnumerable<Node> GetTreeViewChildren(Node node, int currentDepth, int maxDepth)
        {
            List<Node> ret = new List<Node>();
            // Returning before the node is added prunes its whole subtree, even when it has
            // visible children.
            if (node.CalculatedNode)
            {
                return ret;
            }

            // Each parent comes before its children. With depth 1, root A and visible children B
            // and C give [A, B, C], and grandchildren are not visited.
            ret.Add(node);
            
            if (currentDepth < maxDepth)
            {
                var helper = node.RuntimeContext.Helper;
                helper.GetScopedChildren(node).Where(child => !_hiddenScopes.Contains(helper.GetScope(child))).ForEach(
                child =>
                {
                    ret.AddRange(GetTreeViewChildren(child, currentDepth + 1, maxDepth));
                });
            }

            return ret;
        }
    }
}
