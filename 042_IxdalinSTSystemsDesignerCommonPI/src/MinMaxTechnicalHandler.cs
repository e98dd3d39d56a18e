/*
 * Picks the lower or upper bound out of a range value such as "-10 – 55", using regex group 1 for
 * the minimum and group 2 for the maximum.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class MinMaxTechnicalHandler : TechnicalHandler
    {
        private readonly int _group;

        public MinMaxTechnicalHandler(
            string propertyName,
            string propertyKey,
            bool minimum) : base(propertyName, propertyKey)
        {
            _group = minimum ? 1 : 2;
        }

        protected override string ParseValue(XElement element)
        {
            // The dash must be a hyphen or an en dash with a space on each side. With no match,
            // the whole text goes to TryParseIfDecimalValue. Example: "2,5 - 7.5" gives "2,5" for
            // the minimum and "7.5" for the maximum.
            var match = Regex.Match(element.Value, @"(-?\d+[.,]\d+|-?\d+) [\-\–] (-?\d+[.,]\d+|-?\d+)");
            return TryParseIfDecimalValue(match.Success ? match.Groups[_group].Value : element.Value);
        }
    }
}
