/*
 * Turns a node and a count into the quantity text shown for it.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IBomQuantityProvider
    {
        string GetDisplayValue(Node node, int count);
    }
}
