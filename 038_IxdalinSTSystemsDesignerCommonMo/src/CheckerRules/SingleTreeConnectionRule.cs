namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp.CheckerRules
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Consistency rule: the tree interfaces of the model form a tree, so every node hangs below
    /// exactly one parent, and no node is its own ancestor.
    /// </summary>
    public class SingleTreeConnectionRule : ICheckerRule
    {
        private readonly IRuntime _runtime;

        public SingleTreeConnectionRule(IRuntime runtime)
        {
            _runtime = runtime;
        }

        public IEnumerable<string> Check()
        {
            var result = new List<string>();
            if (_runtime.Root == null)
            {
                return result;
            }

            var parents = new Dictionary<Node, Node>();
            var stack = new Stack<Node>();
            stack.Push(_runtime.Root);
            while (stack.Count != 0)
            {
                var node = stack.Pop();
                // children hang on the tree interfaces that point up from the node
                foreach (var child in node.Connections.Values
                             .Where(c => !c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.IsTree)
                             .SelectMany(c => c.Nodes))
                {
                    if (parents.TryGetValue(child, out var otherParent) || child == _runtime.Root)
                    {
                        result.Add($"Node '{child.DebugId}' ({child.ProductInfo.Model.Name}) is connected in the tree below '{node.DebugId}' and below '{otherParent?.DebugId}'.");
                        continue;
                    }

                    parents.Add(child, node);
                    stack.Push(child);
                }
            }

            return result;
        }
    }
}
