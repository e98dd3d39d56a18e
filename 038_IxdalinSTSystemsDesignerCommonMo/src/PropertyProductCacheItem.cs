/*
 * Holds, for one product, its property definitions keyed by property id and the ordered
 * descriptors used to present them.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    class PropertyProductCacheItem
    {
        public Dictionary<string, PropertyDefinition> Definitions { get; } = new Dictionary<string, PropertyDefinition>();
        public List<PropertyDecriptorDefinition> Descriptors { get; } = new List<PropertyDecriptorDefinition>();
    }
}
