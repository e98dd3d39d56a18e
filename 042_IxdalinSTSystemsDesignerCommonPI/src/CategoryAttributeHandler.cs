/*
 * Reads one attribute from the category element, matched by local name, and returns it as a single
 * aspect-less PimItem, optionally passing the raw value through a caller-supplied transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class CategoryAttributeHandler : IPropertyHandler
    {
        private readonly string _attributeName;
        private readonly string _propertyName;
        /// <summary>
        /// Optional; when null, the attribute value is stored unchanged.
        /// </summary>
        private readonly Func<string, string> _additionalValueProcessing;

        public CategoryAttributeHandler(
            string propertyName,
            string attributeName,
            Func<string, string> additionalValueProcessing = null)
        {
            _attributeName = attributeName;
            _propertyName = propertyName;
            _additionalValueProcessing = additionalValueProcessing;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            // The null-conditional lets a null category fall through to the empty list instead of
            // throwing. Only the first attribute with the matching local name is read, whatever
            // its namespace.
            XAttribute attribute = category?.Attributes().FirstOrDefault(a => a.Name.LocalName == _attributeName);

            if (attribute != null)
            {
                return new List<PimItem>
                           {
                               new PimItem
                                   {
                                       Ctn = ctn,
                                       Property = _propertyName,
                                       Aspects = null,
                                       Value =
                                           _additionalValueProcessing == null
                                               ? attribute.Value
                                               : _additionalValueProcessing(
                                                   attribute.Value)
                                   }
                           };
            }

            return new List<PimItem>();
        }
    }
}
