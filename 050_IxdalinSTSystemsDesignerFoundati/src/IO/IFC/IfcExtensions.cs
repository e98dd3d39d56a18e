using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.QuantityResource;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO.IFC
{
    /// <summary>
    /// Reads the property sets and quantities that IFCWriter attaches to IFC elements back into the
    /// model's property dictionaries and counts.
    /// </summary>
    public static class IfcExtensions
    {
        /// <summary>
        /// All single-value properties of the element's property sets, by name; a later set wins
        /// over an earlier one with the same name.
        /// </summary>
        public static IDictionary<object, object> GetProperties(this IIfcObjectDefinition element)
        {
            var properties = new Dictionary<object, object>();
            foreach (var property in element.IsDefinedBy
                .Select(r => r.RelatingPropertyDefinition)
                .OfType<IfcPropertySet>()
                .SelectMany(s => s.HasProperties)
                .OfType<IfcPropertySingleValue>())
            {
                properties[property.Name] = property.NominalValue?.ToString() ?? string.Empty;
            }

            return properties;
        }

        /// <summary>
        /// The element's count quantity; 0 when it has none.
        /// </summary>
        public static int GetQuantity(this IIfcObjectDefinition element)
        {
            var count = element.IsDefinedBy
                .Select(r => r.RelatingPropertyDefinition)
                .OfType<IfcElementQuantity>()
                .SelectMany(q => q.Quantities)
                .OfType<IfcQuantityCount>()
                .FirstOrDefault();
            return count == null ? 0 : Convert.ToInt32(count.CountValue);
        }

        /// <summary>
        /// The value stored under key, or defaultValue when there is none.
        /// </summary>
        public static object GetValue(this IDictionary<object, object> properties, object key, object defaultValue)
        {
            return properties.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
