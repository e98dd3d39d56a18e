/*
 * Returns the Level1 or Level2 node for a node and caches both in the node's internal storage on
 * first request. Level1 is the last entry of the node's scoped parents, and Level2 is the entry
 * before it.
 */
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Level Handler
    /// </summary>
    internal class LevelHandler : IPropertyGetter
    {
        IModelHelper _helper;

        public LevelHandler(IModelHelper helper)
        {
            _helper = helper;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {            
            return GetNode(node, propertyDefinition);
        }

        private Node GetNode(Node node, PropertyDefinition propertyDefinition)
        {
            object levelNode;
         
            // A cached entry, even a null one, is returned without recomputing.
            if (node.PropertyBag.InternalStorage.TryGetValue(propertyDefinition.PropertyId, out levelNode))
            {
                return levelNode as Node;
            }
         
            List<Node> parents = _helper.GetScopedParents(node);           
            
            // With no scoped parents nothing is cached, so the parents are looked up again on the
            // next request.
            if (parents.Count == 0)
            {
                return null;
            }
         
            if (parents.Count > 0)
            {
                node.PropertyBag.InternalStorage["Level1"] = parents[parents.Count - 1];
            }
            else
            {
                node.PropertyBag.InternalStorage["Level1"] = null;
            }
         
            if (parents.Count > 1)
            {
                // With a single scoped parent, Level2 is cached as null.
                node.PropertyBag.InternalStorage["Level2"] = parents[parents.Count - 2];
            }
            else
            {
                node.PropertyBag.InternalStorage["Level2"] = null;
            }
         
            return (Node)node.PropertyBag.InternalStorage[propertyDefinition.PropertyId];
        }
    }
}
