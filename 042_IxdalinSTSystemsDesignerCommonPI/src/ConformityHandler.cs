/*
 * Extracts the digits after "maximum-" from the key attribute of an element's first child,
 * returning "-1" when they are absent.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class ConformityHandler : TechnicalHandler
    {
        private const string InvalidValue = "-1";

        public ConformityHandler(string propertyName, string propertyKey)
            : base(propertyName, propertyKey) { }

        protected override string ParseValue(XElement element)
        {
            // For example, key "size-maximum-25" yields "25"; the first child node must be an
            // element that has a key attribute.
            Match m = Regex.Match(((XElement)element.FirstNode).Attribute("key").Value, @"maximum-(\d+)");
            if (!m.Success)
            {
                return InvalidValue;
            }
            return m.Groups[1].Value;
        }
    }
}
