/*
 * Creates an IProductSelector from a selector type name and an IProductFilter.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IProductSelectorsFactory
    {
        IProductSelector Create(string selectorType, IProductFilter filter);
    }
}
