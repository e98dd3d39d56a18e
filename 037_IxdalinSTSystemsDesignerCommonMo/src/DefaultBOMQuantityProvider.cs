/*
 * Quantity provider that ignores the node and shows the count as plain digits.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DefaultBomQuantityProvider : IBomQuantityProvider
    {
        public string GetDisplayValue(Node node, int count)
        {
            return count.ToString();
        }
    }
}
