/*
 * Declares a callback that receives a property change with its search context.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeChangePropertyObserver
    {
        void PropertyChanged(RuntimeChangeProperty change, SearchContext context);
    }
}
