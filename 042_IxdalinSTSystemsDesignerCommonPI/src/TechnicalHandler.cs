using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    /// <summary>
    /// A handler implementation that reads the technical properties.
    /// </summary>
    public class TechnicalHandler : IPropertyHandler
    {
        private readonly string _propertyKey; //pimkey to look for (something meaningful from the pimfield, like "AffectedSystems")
        private readonly string _propertyName; //the property (column) name in CDB

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnicalHandler"/> class.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyKey"></param>
        public TechnicalHandler(string propertyName, string propertyKey)
        {
            _propertyKey = propertyKey;
            _propertyName = propertyName;
        }

        /// <summary>
        /// Handles the collection of <see cref="PimItem"/> objects that are generated from a given PIM XML data structure...
        /// </summary>
        /// <param name="ctn"></param>
        /// <param name="category"></param>
        /// <param name="technical"></param>
        /// <param name="taxonomy"></param>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            System.Collections.Generic.List<PimItem> returnList = new System.Collections.Generic.List<PimItem>();


            // Null technical data and a data element without a key are both treated as not found.
            var dataNode = technical?.Descendants("data").FirstOrDefault(d => d.Attribute("key")?.Value == _propertyKey);

            if (dataNode == null)
            {
                //we did not find any information about that, nothing we can do...
                return returnList;
            }



            // Goes through the virtual hook so that subclasses can change how the raw text becomes
            // a value.
            string value = ParseValue(dataNode);

            returnList.Add(
                new PimItem
                {
                    Ctn = ctn,
                    Property = _propertyName,
                    Aspects = null,
                    Value = value
                });



            return returnList;
        }


        /// <summary>
        /// Overridable.Parses the value.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        protected virtual string ParseValue(XElement element)
        {
            // The default treats the element text as a comma-decimal number if possible, otherwise
            // returns it as is.
            return TryParseIfDecimalValue(element.Value);
        }

        /// <summary>
        /// Tries to parse from (GER)culture to (US)culture (".-" become "-." whereby the latter is valid US culture)
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected string TryParseIfDecimalValue(string value)
        {
            // Only the decimal separator is set to a comma. With AllowDecimalPoint alone, signs,
            // group separators and whitespace all make parsing fail, so "1.234,5" and "-2,5" come
            // back unchanged.
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ",";

            if (decimal.TryParse(value, NumberStyles.AllowDecimalPoint, numberFormatInfo, out decimal parsedDecimal))
            {
                // Rewrites a number like "12,50" as "12.50", using a point under the invariant
                // culture.
                return parsedDecimal.ToString(CultureInfo.InvariantCulture);
            }

            return value;
        }
    }
}
