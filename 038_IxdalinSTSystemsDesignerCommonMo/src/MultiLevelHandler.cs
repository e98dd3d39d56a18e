/*
 * Resolves and formats level properties. GetValue climbs from a node through its parents to the
 * first node whose LevelDefinitions attribute names the requested property, or returns null.
 * GetString turns such a node into display text. It tries, in order: the Lev4 line index, a stored
 * GivenName with redundant-partner handling, the BOM product name for products with a taxonomy, a
 * localized virtual-parent name, and finally a 1-based position under the parent.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// MultiLevel property handler
    /// </summary>
    internal class MultiLevelHandler : IPropertyGetter, IPropertyFormatter
    {
        /// <summary>
        /// GivenName value marking a node whose text comes from its redundant partner.
        /// </summary>
        private const string RedundantName = "_Redundant";
        
        private readonly IModelHelper _helper;
        private readonly ILocalizationService _localizationService;
        private readonly IRedundantSuffixProvider _redundantSuffixProvider;

        private readonly int _levelDefinitionsAttribute;
        private readonly int _levelVirtualParentAttribute;

        public MultiLevelHandler(IModelHelper helper, IRedundantSuffixProvider redundantSuffixProvider, ILocalizationService localizationService)
        {
            _helper = helper;
            _localizationService = localizationService;
            _redundantSuffixProvider = redundantSuffixProvider;

            _levelDefinitionsAttribute = _helper.GetAttributeId("LevelDefinitions");
            _levelVirtualParentAttribute = _helper.GetAttributeId(ModelDefinitions.LevelVirtualParentAttribute);
        }

        /// <summary>
        /// Gets a <see cref="string"/> representation of the property.
        /// </summary>
        /// <param name="propertyDefinition"><see cref="PropertyDefinition"/></param>
        /// <param name="languageCode">Requested language.</param>
        /// <param name="value">Value of the property.</param>
        /// <returns>A <see cref="string"/> representation of the property.</returns>
        public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
        {
            if (value == null)
            {
                return null;
            }
            
            Node node = (Node)value;

            // For Lev4, a node that is not itself a level definition is shown by the position of
            // its parent line. Example: index 1 gives '[2]'.
            if (propertyDefinition.PropertyId == "Lev4" && !node.ProductInfo.Attributes.ContainsString(_levelDefinitionsAttribute))
            {
                var lineIndex = GetProductLineIndex(node);

                if (!lineIndex.HasValue)
                {
                    return string.Empty;
                }
                
                return $"[{lineIndex + 1}]";
            }
            
            // Reads internal storage directly, so only a name actually stored on the node counts.
            if (node.PropertyBag.InternalStorage.TryGetValue("GivenName", out var nameObj))
            {
                var name = (string)nameObj;
                
                if (name == RedundantName)
                {
                    // Takes the first node on a connection whose interface model is named
                    // Redundant, formats it recursively and joins the suffix. With no such
                    // partner, the BOM product name is used.
                    var connection = node.Connections.Values.FirstOrDefault(c => c.InterfaceInfo.Model.Name == "Redundant");
                    var redundantModule = connection?.Nodes.FirstOrDefault();

                    if (redundantModule != null)
                    {
                        return _redundantSuffixProvider.JoinSuffix(redundantModule, GetString(propertyDefinition, languageCode, redundantModule), languageCode);
                    }

                    return node.PropertyBag.GetProperty<string>("BOMProductName");
                }
                
                return name;
            }

            // Checked only after GivenName, so a stored name takes precedence over the BOM name.
            if (node.ProductInfo.Taxonomy != null)
            {
                return node.PropertyBag.GetProperty<string>("BOMProductName");
            }
            
            if (node.ProductInfo.Attributes.TryGet(_levelVirtualParentAttribute, out string uiName))
            {
                return _localizationService.GetValue(uiName);
            }

            // Last resort: the 1-based position within the parent connection, or empty text when
            // the node has no parent.
            var productIndex = GetProductIndex(node);

            if (!productIndex.HasValue)
            {
                return string.Empty;
            }
            
            return $"[{productIndex + 1}]";
        }

        /// <summary>
        /// Gets a <see cref="object"/> representation of the property.
        /// </summary>
        /// <param name="node">Node <see cref="Node"/></param>
        /// <param name="propertyDefinition">PropertyDefinition <see cref="PropertyDefinition"/></param>
        /// <returns>Node with given property value.</returns>
        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);
            
            // The node itself is checked first, so a node that defines the level returns itself.
            // Reaching the top without a match returns null.
            while (node != null)
            {
                if (node.ProductInfo.Attributes.TryGet(_levelDefinitionsAttribute, out string pdid) &&
                    pdid == propertyDefinition.PropertyId)
                {
                    return node;
                }

                node = _helper.GetParent(node);
            }

            return null;
        }

        /// <summary>
        /// Gets index of node's parent product node
        /// </summary>
        /// <param name="node">Node <see cref="Node"/></param>
        /// <returns>index of node's parent product node</returns>
        private int? GetProductIndex(Node node)
        {
            Node parent = _helper.GetParent(node, out var connectionInfo);
            // The null-conditional stops the whole expression when there is no parent, so
            // connectionInfo is not read in that case.
            var connection = parent?.Connections[connectionInfo.Id];

            return connection?.Nodes.IndexOf(node);
        }

        /// <summary>
        /// Gets index of node's parent product line node where all product lines are filtered by the same product
        /// </summary>
        /// <param name="node">Node <see cref="Node"/></param>
        /// <returns>index of node's parent product line node</returns>
        private int? GetProductLineIndex(Node node)
        {
            var line = _helper.GetParent(node);

            if (line == null)
            {
                return null;
            }
            
            Node parent = _helper.GetParent(line, out var connectionInfo);

            if (parent == null)
            {
                return null;
            }
            
            var connection = parent.Connections[connectionInfo.Id];
                
            // Only siblings of the same product are counted, so in a connection holding A, B, A
            // the second A has index 1.
            return connection.Nodes.Where(n => n.ProductInfo.Id == line.ProductInfo.Id).ToList().IndexOf(line);
        }
    }
}
