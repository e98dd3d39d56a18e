/*
 * Formats a BOM quantity by inserting the count into the localized meters suffix format string.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class MetersBomQuantityProvider : IBomQuantityProvider
    {
        public string GetDisplayValue(Node node, int count)
        {
            return string.Format(Resources.MetersSuffixInBom, count);
        }
    }
}
