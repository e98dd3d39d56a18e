/*
 * Returns a node's zero-based position inside the connection that holds it, on its first scoped
 * parent with the root included.
 */
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// GroupPositionHandler
    /// </summary>
    internal class GroupPositionHandler : IPropertyGetter
    {
        private IModelHelper _helper;

        public GroupPositionHandler(IModelHelper helper)
        {
            _helper = helper;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            return _helper.GetScopedParentsIncludingRoot(node).First().Connections.Values.FirstOrDefault(c => c.Nodes.Any(n => n == node)).Nodes.IndexOf(node);
        }
    }
}
