/*
 * Declares a callback that receives a node change with its search context.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeChangeNodeObserver
    {
        void NodeChanged(RuntimeChangeNode change, SearchContext context);
    }
}
